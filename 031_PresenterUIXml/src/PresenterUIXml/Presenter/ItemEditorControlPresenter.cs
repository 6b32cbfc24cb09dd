using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the item editor: the items (types) of a schema.
    /// </summary>
    public class ItemEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Members

        private IItemEditorControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IItemEditorControlView view, ResourceManager resourceManager)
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
        /// Shows the items of a schema.
        /// </summary>
        public void DisplayData(ItemsModel data)
        {
            _view.Items = data;
        }
        #endregion
    }
}
