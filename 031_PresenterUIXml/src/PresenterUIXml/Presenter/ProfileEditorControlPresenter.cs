using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML profile editor: the schemas, items and elements of a profile.
    /// </summary>
    public class ProfileEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Members

        private IProfileEditorControlView _view;
        private ResourceManager _resourceManager;
        private SpecificationDefinitionDetailControlPresenter _detailPresenter;
        private bool _isReadOnly;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IProfileEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Element_SelectionChanged += View_Element_SelectionChanged;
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
                _view.Element_SelectionChanged -= View_Element_SelectionChanged;
            }

            _view = null;
        }

        /// <summary>
        /// Shows a profile.
        /// </summary>
        public void DisplayData(SpecificationDefinitionXml specificationDefinition, bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
            _view.SpecificationDefinitionModel = new SpecificationDefinitionModel(specificationDefinition);
        }

        /// <summary>
        /// Whether the profile may not be edited.
        /// </summary>
        public bool IsReadOnly()
        {
            return _isReadOnly;
        }

        private void View_Element_SelectionChanged(object sender, EventArgs e)
        {
            BaseNode node = _view.SelectedNodes.FirstOrDefault();

            if (node != null)
            {
                if (_detailPresenter == null)
                {
                    _detailPresenter = _view.ShowSpecificationDefinitionDetailControl();
                }

                SpecificationSchemaReference schemaReference = _view.SpecificationDefinitionModel.GetSpecificationSchemaReference(node);
                List<Attribute> attributes = node.Tag is Element ? ((Element)node.Tag).Attributes : node.Tag is Item ? ((Item)node.Tag).Attributes : new List<Attribute>();
                _detailPresenter.DisplayData(new SpecificationDefinitionDetailModel(node.Tag, GetRootEntity(node), schemaReference != null ? schemaReference.SpecificationSchema : null), new AttributeEntriesModel(attributes), _isReadOnly);
            }
        }
        #endregion
    }
}
