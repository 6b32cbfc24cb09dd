using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Base interface for Editor applications to implement
    /// </summary>
    public interface IBaseEditorControlView : IBaseDocumentSelectionControlView, IBaseView
    {
        /// <summary>
        /// Enable/Disable Rename, Default is enabled
        /// </summary>
        bool RenameEnabled { set; }

        #region Methods
        /// <summary>
        /// Init resources specific to the Specification Views
        /// </summary>
        void InitializeSpecificationResources();

        /// <summary>
        /// Shows the Manage Document Version dialog
        /// </summary>
        /// <returns></returns>
        ManageDocumentVersionPresenter ShowManageDocumentVersion(ManageDocumentVersionModel data);

        /// <summary>
        /// Shows the Custom Template Selector dialog
        /// </summary>
        CustomTemplateSelectorPresenter ShowCustomTemplateSelector(CustomTemplateModel data);

        /// <summary>
        /// Shows the Custom Template Editor dialog
        /// </summary>
        CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data);

        /// <summary>
        /// Shows the Specification Filter Selector dialog
        /// </summary>
        SpecificationFilterSelectorPresenter ShowSpecificationFilterSelector();
        #endregion
    }
}
