using System;
using System.Resources;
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
            _view = null;
        }

        /// <summary>
        /// Shows the hierarchy of an item.
        /// </summary>
        public void DisplayData(ItemHierarchyModel data)
        {
            _view.ItemHierarchy = data;
        }
        #endregion
    }
}
