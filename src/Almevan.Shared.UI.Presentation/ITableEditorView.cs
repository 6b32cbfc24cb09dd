/*
 * Defines the contract between a table editor window and the code driving it. The view raises
 * events for tree clicks, drag and drop, the table commands, search and OK or Cancel, and the
 * caller answers through setters that enable or disable those commands. Table data comes in
 * through TableEditorData, TableTree and SelectedTableNode. Each Show method that returns a value
 * hands back a presenter for the control it displays.
 */
using System;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public enum TabDetail
    {
        Configuration,
        // The table editor shows the table's detail and entries in its one Configuration tab
        TableDetail = Configuration,
        /// <summary>
        /// DataDetail follows the alias, so its value is 1, one past TableDetail's 0, while
        /// Configuration and TableDetail compare equal.
        /// </summary>
        DataDetail
    }

    public interface ITableEditorView : IBaseView
    {
        event EventHandler<TreeNodeMouseClickEventArgs> Table_NodeMouseClicked;
        event EventHandler<DragEventArgs> Drag_Drop;
        event EventHandler<EventArgs> Table_AddTableHL7_Clicked;
        event EventHandler<EventArgs> Table_AddTableUser_Clicked;
        event EventHandler<EventArgs> Table_AddTableLocal_Clicked;
        event EventHandler<EventArgs> Table_AddTablePreLoaded_Clicked;
        event EventHandler<EventArgs> Table_Copy_Clicked;
        event EventHandler<EventArgs> Table_Paste_Clicked;
        event EventHandler<EventArgs> Table_Rename_Clicked;
        event EventHandler<EventArgs> Table_Delete_Clicked;
        event EventHandler<EventArgs> HideEmptyTable_Changed;
        event EventHandler<EventArgs> ReloadValuesFromSource;
        event EventHandler<NodeLabelEditEventArgs> Table_AfterLabelEdit;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> Form_Closed;
        event EventHandler<EventArgs> SearchTables_Closed;
        event EventHandler<SearchStringEventArgs> SearchTables_Clicked;

        /// <summary>
        /// These enable flags are write-only, so their current state cannot be read back from the
        /// view; HideEmptyTable is the only flag here that can also be read.
        /// </summary>
        bool AddEnabled { set; }
        bool AddHL7TableEnabled { set; }
        bool AddUserTableEnabled { set; }
        bool AddLocalTableEnabled { set; }
        bool AddPreLoadedTableEnabled { set; }
        bool CopyEnabled { set; }
        bool PasteEnabled { set; }
        bool RenameEnabled { set; }
        bool DeleteEnabled { set; }
        bool HideEmptyTable { get; set; }

        TableEditorModel TableEditorData { get; set; }
        TabDetail SelectedTabDetail { get; set; }
        TableTreeModel TableTree { get; set; }
        TreeNode SelectedTableNode { get; set; }
        bool ShowSearchTablesResults { set; }
        ISearchResultIconProvider IconProviderInstance { get; }

        void CloseTableEditor();
        void HideConfigurationTabDetail();
        void ShowConfigurationTabDetail();
        void HideTableDetailControl();
        void HideTableEntryControl();
        void HideTableImportControl();
        /// <summary>
        /// Unlike the Hide methods, these Show methods return a presenter, so the caller reaches
        /// the shown control only through the returned object.
        /// </summary>
        TableDetailControlPresenter ShowTableDetailControl(int position);
        TableEntryControlPresenter ShowTableEntryControl(int position);
        void SelectNodeWithoutEvent(TreeNode node);
        SearchResultsControlPresenter ShowSearchTables();
        void SearchTablesControl(Control control);
        void ResetSearchTablesState();
        CustomTemplateEditorPresenter ShowCustomTemplateEditor(CustomTemplateModel data);
    }
}
