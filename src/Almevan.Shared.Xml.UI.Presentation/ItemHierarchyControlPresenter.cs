using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the item hierarchy control: shows the base types of an XML item.
    /// </summary>
    public class ItemHierarchyControlPresenter : PresenterBase
    {
        #region Members

        private IItemHierarchyControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IItemHierarchyControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Close_Clicked += View_Close_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Close_Clicked -= View_Close_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Shows the hierarchy of an item.
        /// </summary>
        public void DisplayData(ItemHierarchyModel data)
        {
            _view.ItemHierarchy = data;
        }

        private void View_Close_Clicked(object sender, ObjectEventArgs e)
        {
            _view.CloseForm();
        }
        #endregion
    }
}
