using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Cloak.Shared.Presentation;
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IDocumentLibraryControlView : IBaseEditorControlView, IBaseDocumentSelectionControlView, IBaseView
    {
        #region Methods

        /// <summary>
        /// Hides the Library About control
        /// </summary>
        void HideAboutControl();

        /// <summary>
        /// Refresh the Library About control using the specified Library Document info
        /// </summary>
        void RefreshAboutControl(LibraryDocument libraryDocument);

        /// <summary>
        /// Refresh the Library About control using the specified Library folder info
        /// </summary>
        void RefreshAboutControl(LibraryFolder libraryFolder);

        /// <summary>
        /// Shows Reverse Engineering information
        /// </summary>
        ReverseEngineeringPresenter ShowReverseEngineering(ReverseEngineeringModel model);

        /// <summary>
        /// Shows the Gap Analysis dialog
        /// </summary>
        GapAnalysisPresenter ShowGapAnalysis(OpenSaveEntry gapAnalysisFile);

        /// <summary>
        /// Shows the Gap Analysis dialog from scratch
        /// </summary>
        GapAnalysisPresenter ShowGapAnalysis(GapAnalysisModel gapAnalysisModel);

        /// <summary>
        /// Shows SearchResults panel
        /// </summary>
        SearchResultsControlPresenter ShowSearchResults();

        /// <summary>
        /// Shows the Profile Editor panel
        /// </summary>
        ProfileEditorControlPresenter ShowProfileEditor(string title);

        /// <summary>
        /// Hide the Profile Editor panel
        /// </summary>
        Almevan.Shared.Xml.UI.Presentation.ProfileEditorControlPresenter ShowProfileEditorXml();

        /// <summary>
        /// Show test sentinel presenter
        /// </summary>
        Almevan.Test.Shared.Presentation.ScenarioEditorControlPresenter ShowScenarioEditor(string title);

        /// <summary>
        /// Show pinpoint presenter
        /// </summary>
        SearchAndFilterControlPresenter ShowSearchAndFilterControl(string title);

        /// <summary>
        /// Show pinpoint xml presenter
        /// </summary>
        PinpointXml.Shared.Presentation.SearchAndFilterControlPresenter ShowSearchAndFilterXml();
        /// <summary>
        /// Show DeIdentification Control
        /// </summary>
        DeIdentificationControlPresenter ShowDeIdentificationControl(string title);

        /// <summary>
        /// Show Cloak xml presenter
        /// </summary>
        CloakXml.Shared.Presentation.DeIdentificationControlPresenter ShowDeIdentificationXml();

        /// <summary>
        /// Show xml message presenter
        /// </summary>
        Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter ShowMessageEditorXml();

        /// <summary>
        /// Hides the Search Results panel
        /// </summary>
        void HideSearchResults();

        /// <summary>
        /// Shows the HL7 Message Validation that does not support XML documents
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.HL7MessageValidationPresenter ShowHL7MessageValidation();

        /// <summary>
        /// Shows the HL7 Message player
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.HL7MessagePlayerControlPresenter ShowHL7MessagePlayer(string title);

        /// <summary>
        /// Shows the HL7 Message maker
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.HL7MessageMakerPresenter ShowHL7MessageMaker();

		/// <summary>
		/// Shows the HL7 Message editor
		/// </summary>
		Almevan.Shared.HL7.UI.Presentation.MessageEditorControlPresenter ShowHL7MessageEditor ();

		/// <summary>
		/// Shows the Diagram editor
		/// </summary>
		AssetManagement.Shared.Presentation.DiagramEditorControlPresenter ShowDiagramEditor();

        /// <summary>
        /// Shows the HL7 Message Generator control
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.MessageGeneratorControlPresenter ShowHL7MessageGenerator();

        #endregion

        #region Events

        /// <summary>
        /// When a item in the Document library is dragged
        /// </summary>
        event EventHandler<DataObjectEventArgs> Item_Drag;

        /// <summary>
        /// When a item in the Document library is dragged over
        /// </summary>
        event EventHandler<DataObjectEventArgs> Drag_Over;

        /// <summary>
        /// When a item is dropped on the Document library
        /// </summary>
        event EventHandler<DragEventArgs> Drag_Drop;

        /// <summary>
        /// When the library is about to expand a node
        /// </summary>
        event EventHandler<TreeViewCancelEventArgs> Library_BeforeExpand;

        /// <summary>
        /// When the library is clicked
        /// </summary>
        event EventHandler<TreeNodeMouseClickEventArgs> Library_NodeMouseClick;

        /// <summary>
        /// When a library node label is edited
        /// </summary>
        event EventHandler<NodeLabelEditEventArgs> Library_AfterLabelEdit;

        /// <summary>
        /// When a library node is being drawn
        /// </summary>
        event EventHandler<DrawTreeNodeEventArgs> Library_DrawNode;

        /// <summary>
        /// When a library node is double clicked
        /// </summary>
        event EventHandler<ObjectEventArgs> Library_NodeMouseDoubleClick;

        /// <summary>
        /// When the search close button is clicked
        /// </summary>
        event EventHandler<EventArgs> Search_Closed;

        /// <summary>
        /// When a search is requested
        /// </summary>
        event EventHandler<SearchStringEventArgs> Search_Clicked;

        /// <summary>
        /// When a search context menu item is clicked
        /// </summary>
        event EventHandler<TextBoxContextMenuItemClickedEventArgs> Search_ContextMenuItem_Clicked;

        /// <summary>
        /// When the Document Library context menu is needed
        /// </summary>
        event EventHandler<ActionsNeededEventArgs> DocumentLibrary_ContextMenu_Needed;

        /// <summary>
        /// When a document library context menu entry is clicked
        /// </summary>
        event EventHandler<MenuEntryEventArgs> DocumentLibrary_MenuEntry_Clicked;

        /// <summary>
        /// When a breadcrump element is clicked
        /// </summary>
        event EventHandler<ObjectEventArgs> Breadcrumb_Clicked;

        /// <summary>
        /// When the key is down in the library tree
        /// </summary>
        event EventHandler<KeyEventArgs> Library_KeyDown;

        /// <summary>
        /// When the Change library location button is clicked
        /// </summary>
        event EventHandler<EventArgs> OpenLibrary_Clicked;

        /// <summary>
        /// When the library node expension has changed
        /// </summary>
        event EventHandler<EventArgs> NodeExpanded_Changed;

        /// <summary>
        /// When the Change shortcut path is clicked
        /// </summary>
        event EventHandler<EventArgs> ChangeShortcutPath_Clicked;

        #endregion

        #region Properties

        /// <summary>
        /// Enable/Disable the No library logo
        /// </summary>
        bool NoLibraryVisible { set; }

        /// <summary>
        /// The Search String
        /// </summary>
        string SearchText { get; set; }

        /// <summary>
        /// The search null text
        /// </summary>
        string SearchNullText { set; }

        /// <summary>
        /// The search box context menu items
        /// </summary>
        Dictionary<String, Object> SearchBoxContextMenuItems { set; }

        /// <summary>
        /// The document library context menu entries
        /// </summary>
        List<MenuEntry> DocumentLibraryContextMenuEntries { set; }

        /// <summary>
        /// The library breadcrumb path
        /// </summary>
        List<KeyValuePair<string, object>> BreadcrumbPath { set; }

        #endregion
    }
}
