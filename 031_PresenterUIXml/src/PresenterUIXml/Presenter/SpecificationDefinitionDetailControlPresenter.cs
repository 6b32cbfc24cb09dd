using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the detail control of the XML profile editor: the selected item, element or attribute.
    /// </summary>
    public class SpecificationDefinitionDetailControlPresenter : PresenterBase
    {
        #region Members

        private ISpecificationDefinitionDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(ISpecificationDefinitionDetailControlView view, ResourceManager resourceManager)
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
        /// Shows the selected entity and its attributes.
        /// </summary>
        public void DisplayData(SpecificationDefinitionDetailModel data, AttributeEntriesModel attributes, bool isReadOnly)
        {
            _view.SpecificationDefinitionDetail = data;
            _view.AttributeEntries = attributes;
            _view.IsReadOnly = isReadOnly;
        }
        #endregion
    }
}
