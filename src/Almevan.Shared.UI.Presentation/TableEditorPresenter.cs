/*
 * Presents and edits a library of lookup tables in a tree view with detail and entry tabs, and
 * saves the library back to its document. The presenter is built with an optional model, then
 * RegisterView hooks every view event, creates the search-results presenter and, when a model was
 * given, shows it. Tree commands (add, copy, paste, rename, delete, drag between categories)
 * change both TableEditorData and the tree nodes. The detail and entry presenters are created
 * lazily by ProcessTabDetailVisibility and fed the selected node's TableModel. OK saves the
 * library and raises TableEditor_DataChanged before closing; UnregisterView removes the handlers
 * again.
 */
using Almevan.ServerAdapter;
using Almevan.Shared.Service;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    public class TableEditorPresenter : PresenterBase
    {
        /// <summary>
        /// Set only once RegisterView succeeds; nearly every handler reads TableEditorData and the
        /// tree through it.
        /// </summary>
        private ITableEditorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Created on demand by ProcessTabDetailVisibility when a table node is selected, and set
        /// back to null when none is.
        /// </summary>
        private TableDetailControlPresenter _tableDetailControlPresenter;
        /// <summary>
        /// Same lifecycle as the detail presenter; SelectTable uses it to pick an entry value only
        /// when it exists.
        /// </summary>
        private TableEntryControlPresenter _tableEntryControlPresenter;
        /// <summary>
        /// Created once in RegisterView and kept for the life of the view; SearchTables pushes
        /// results into it.
        /// </summary>
        private SearchResultsControlPresenter _searchTablesResultsControlPresenter;
        /// <summary>
        /// Holds the tree node remembered by Copy. Paste reads its Tag at paste time, so edits made
        /// after copying are included in the pasted table, and a non-null value enables the Paste
        /// command.
        /// </summary>
        private TreeNode _copyNode;
        /// <summary>
        /// Model handed to the constructor; shown by RegisterView only when it is not null.
        /// </summary>
        private TableEditorModel _data;
        private ExtractTablesFromFileService _extractTablesFromFileService;

        /// <summary>
        /// Raised at the end of SaveLibrary whether or not anything was written, carrying the
        /// view's current TableEditorData.
        /// </summary>
        public event EventHandler<TableEditorDataChangedEventArgs> TableEditor_DataChanged;

        /// <summary>
        /// Raised when the view's form closes, with the form's own sender and arguments.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        /// <summary>
        /// The model may be null; nothing is shown until RegisterView is called with a view.
        /// </summary>
        public TableEditorPresenter(TableEditorModel data)
        {
            _data = data;
            _extractTablesFromFileService = new ExtractTablesFromFileService(null);
        }

        /// <summary>
        /// Hooks all view events only when the base registration reports the view as registered, so
        /// a failed base registration leaves the presenter without a view. The search presenter is
        /// created before DisplayData so it exists before any table is selected. Any exception is
        /// reported through ManageException instead of being thrown.
        /// </summary>
        public void RegisterView(ITableEditorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Table_NodeMouseClicked += View_Table_NodeMouseClicked;
                    _view.Drag_Drop += View_Drag_Drop;
                    _view.Table_AddTableHL7_Clicked += View_Table_AddTableHL7_Clicked;
                    _view.Table_AddTableUser_Clicked += View_Table_AddTableUser_Clicked;
                    _view.Table_AddTableLocal_Clicked += View_Table_AddTableLocal_Clicked;
                    _view.Table_AddTablePreLoaded_Clicked += View_Table_AddTablePreLoaded_Clicked;
                    _view.Table_Copy_Clicked += View_Table_Copy_Clicked;
                    _view.Table_Paste_Clicked += View_Table_Paste_Clicked;
                    _view.Table_Rename_Clicked += View_Table_Rename_Clicked;
                    _view.Table_Delete_Clicked += View_Table_Delete_Clicked;
                    _view.HideEmptyTable_Changed += View_HideEmptyTable_Changed;
                    _view.ReloadValuesFromSource += View_ReloadValuesFromSource;
                    _view.Table_AfterLabelEdit += View_Table_AfterLabelEdit;
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                    _view.Form_Closed += View_Form_Closed;
                    _view.SearchTables_Clicked += View_SearchTables_Clicked;
                    _view.SearchTables_Closed += View_SearchTables_Closed;
                    // The initial checkbox state comes from the ShowHiddenTables setting, the same
                    // setting GenerateTables reads when building the tree.
                    _view.HideEmptyTable = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowHiddenTables, false);
                    _searchTablesResultsControlPresenter = _view.ShowSearchTables();
                    _searchTablesResultsControlPresenter.SearchResult_Clicked += SearchTablesResultsControlPresenter_SearchResult_Clicked;
                    if (_data != null)
                    {
                        DisplayData(_data);
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Mirrors RegisterView: removes the view handlers and those added to the child presenters.
        /// Every exception is swallowed, so unregistering never throws.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Table_NodeMouseClicked -= View_Table_NodeMouseClicked;
                    _view.Drag_Drop -= View_Drag_Drop;
                    _view.Table_AddTableHL7_Clicked -= View_Table_AddTableHL7_Clicked;
                    _view.Table_AddTableUser_Clicked -= View_Table_AddTableUser_Clicked;
                    _view.Table_AddTableLocal_Clicked -= View_Table_AddTableLocal_Clicked;
                    _view.Table_AddTablePreLoaded_Clicked -= View_Table_AddTablePreLoaded_Clicked;
                    _view.Table_Copy_Clicked -= View_Table_Copy_Clicked;
                    _view.Table_Paste_Clicked -= View_Table_Paste_Clicked;
                    _view.Table_Rename_Clicked -= View_Table_Rename_Clicked;
                    _view.Table_Delete_Clicked -= View_Table_Delete_Clicked;
                    _view.HideEmptyTable_Changed -= View_HideEmptyTable_Changed;
                    _view.ReloadValuesFromSource -= View_ReloadValuesFromSource;
                    _view.Table_AfterLabelEdit -= View_Table_AfterLabelEdit;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.Form_Closed -= View_Form_Closed;
                    _view.SearchTables_Clicked -= View_SearchTables_Clicked;
                    _view.SearchTables_Closed -= View_SearchTables_Closed;
                }
                // The child presenters may still be null if no table node was ever selected, hence
                // the checks.
                if (_tableDetailControlPresenter != null)
                {
                    _tableDetailControlPresenter.Table_DataChanged -= TableDetailControlPresenter_Table_DataChanged;
                    _tableDetailControlPresenter.OpenCustomTemplateEditor_Clicked -= TableDetailControlPresenter_OpenCustomTemplateEditor_Clicked;
                }
                if (_tableEntryControlPresenter != null)
                {
                    _tableEntryControlPresenter.Table_DataChanged -= TableEntryControlPresenter_Table_DataChanged;
                }
                if (_searchTablesResultsControlPresenter != null)
                {
                    _searchTablesResultsControlPresenter.SearchResult_Clicked -= SearchTablesResultsControlPresenter_SearchResult_Clicked;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the view's model, rebuilds the tree, then selects the model's current table and
        /// entry. With null data or no current table the id is empty and SelectTable does nothing
        /// beyond the rebuild.
        /// </summary>
        public void DisplayData(TableEditorModel data)
        {
            try
            {
                _view.TableEditorData = data;
                GenerateTables();
                string tableId = data != null && data.CurrentTableMetadata != null ? data.CurrentTableMetadata.Id : string.Empty;
                string tableValue = data != null && data.CurrentTableEntry != null ? data.CurrentTableEntry.Value : string.Empty;
                SelectTable(tableId, tableValue);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Selects a table node by id without raising the view's selection event, so menus and
        /// detail tabs are refreshed here by hand. An empty id is ignored entirely.
        /// </summary>
        public void SelectTable(string tableId, string value)
        {
            try
            {
                if (!string.IsNullOrEmpty(tableId))
                {
                    _view.SelectNodeWithoutEvent(_view.TableTree.GetTableNode(tableId));
                    ProcessMenuVisibility();
                    ProcessTabDetailVisibility();
                    // The value is picked only after ProcessTabDetailVisibility, because that call
                    // is what creates the entry presenter for a table node.
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (_tableEntryControlPresenter != null)
                        {
                            _tableEntryControlPresenter.SelectValue(value);
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// A click has already changed the selection, so menu states and the detail tabs are
        /// recomputed for the newly selected node.
        /// </summary>
        private void View_Table_NodeMouseClicked(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                ProcessMenuVisibility();
                ProcessTabDetailVisibility();
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Moves a dragged table into the category of the node it is dropped on, which the view
        /// exposes as the selected node. Nothing happens when both nodes have the same table type
        /// or the dragged node carries no TableModel.
        /// </summary>
        private void View_Drag_Drop(object sender, DragEventArgs e)
        {
            try
            {
                TreeNode sourceNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                TableType sourceTableType = _view.TableTree.GetTableType(sourceNode);
                TableType destintationTableType = _view.TableTree.GetTableType(_view.SelectedTableNode);
                if (sourceNode != null && _view.SelectedTableNode != null && sourceTableType != destintationTableType)
                {
                    TableModel tableModel = sourceNode.Tag as TableModel;
                    if (tableModel != null)
                    {
                        // The model's type is changed first, then the editor data is told, then
                        // the node is taken from its old parent and added back through the tree
                        // model with its new type.
                        tableModel.ChangeType(destintationTableType);
                        _view.TableEditorData.ChangeTableType(tableModel);
                        TableTreeModel.RemoveNodeFromParentNode(sourceNode);
                        _view.TableTree.AddNodeToList(tableModel);
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Each of the four add handlers maps one menu item to one TableType and delegates to
        /// AddTableToCategory.
        /// </summary>
        private void View_Table_AddTableHL7_Clicked(object sender, EventArgs e)
        {
            try
            {
                AddTableToCategory(TableType.HL7);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        private void View_Table_AddTableUser_Clicked(object sender, EventArgs e)
        {
            try
            {
                AddTableToCategory(TableType.User);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        private void View_Table_AddTableLocal_Clicked(object sender, EventArgs e)
        {
            try
            {
                AddTableToCategory(TableType.Local);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        private void View_Table_AddTablePreLoaded_Clicked(object sender, EventArgs e)
        {
            try
            {
                AddTableToCategory(TableType.PreLoaded);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Copy only remembers the selected node, and only for editable data and a node that is a
        /// table node; nothing is cloned until Paste.
        /// </summary>
        private void View_Table_Copy_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.TableEditorData.IsReadOnly == false)
                {
                    if (TableTreeModel.IsTableNode(_view.SelectedTableNode))
                    {
                        _copyNode = _view.SelectedTableNode;
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Clones the remembered table into a new table with a derived id and a localized copy
        /// name, adds it to both the library entries and the editor model, and selects its new
        /// node. Requires editable data and a remembered table node.
        /// </summary>
        private void View_Table_Paste_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.TableEditorData.IsReadOnly == false)
                {
                    if (TableTreeModel.IsTableNode(_copyNode))
                    {
                        if (_view.TableEditorData != null && _view.TableEditorData.TableLibrary != null)
                        {
                            TableModel copyTableModel = _copyNode.Tag as TableModel;
                            TableMetadata tableMetadata = copyTableModel.GetTableMetadataObjectFromModel();
                            if (tableMetadata != null)
                            {
                                TableMetadata copyTableMetadata = new TableMetadata(tableMetadata);
                                // The copy id is the source id with the library's suffix in
                                // brackets; for id "0012" and a suffix of 1 the new id is
                                // "0012(1)".
                                int copyTableSuffix = _view.TableEditorData.TableLibrary.GetCopyTableSuffix(tableMetadata.Id);
                                string copyTableId = String.Format("{0}({1})", tableMetadata.Id, copyTableSuffix);
                                // The name comes from a localized format string that receives the
                                // source table's name as its single argument.
                                string copyTableName = String.Format(ResourceUtil.GetResource(_resourceManager, "namCopyTableNewName"), tableMetadata.Name);
                                copyTableMetadata.Id = copyTableId;
                                copyTableMetadata.Name = copyTableName;
                                if (copyTableMetadata.Table != null)
                                {
                                    // The inner Table object carries its own name, so it is
                                    // renamed too to keep both names equal.
                                    copyTableMetadata.Table.Name = copyTableName;
                                }
                                _view.TableEditorData.TableLibrary.TableEntries.Add(copyTableMetadata.Id, copyTableMetadata);

                                TableModel pastedTableModel = new TableModel(copyTableMetadata, _view.TableEditorData.TableLibrary, _view.TableEditorData.IsReadOnly);
                                // Marked changed so SaveLibrary's check for changed tables finds
                                // it and writes the library.
                                pastedTableModel.HasChanged = true;

                                _view.TableEditorData.AddTable(pastedTableModel);
                                _view.SelectedTableNode = _view.TableTree.AddNodeToList(pastedTableModel);

                                ProcessTabDetailVisibility();
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Starts in-place label editing on the selected node; the result is handled in
        /// View_Table_AfterLabelEdit. A node already being edited is left alone.
        /// </summary>
        private void View_Table_Rename_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedTableNode != null && !_view.SelectedTableNode.IsEditing)
                {
                    _view.SelectedTableNode.BeginEdit();
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Removes the selected table from the editor model and then its node from the tree. Nodes
        /// without a TableModel or with an empty id, such as category nodes, are ignored.
        /// </summary>
        private void View_Table_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedTableNode != null)
                {
                    TableModel tableModel = _view.SelectedTableNode.Tag as TableModel;
                    if (tableModel != null && !string.IsNullOrEmpty(tableModel.Id))
                    {
                        _view.TableEditorData.RemoveTable(tableModel.Id);
                        TableTreeModel.RemoveNodeFromParentNode(_view.SelectedTableNode);
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// The setting is stored and saved before the tree is rebuilt, because GenerateTables reads
        /// the value back from the application settings rather than from the view.
        /// </summary>
        private void View_HideEmptyTable_Changed(object sender, EventArgs e)
        {
            try
            {
                ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ShowHiddenTables, _view.HideEmptyTable);
                ApplicationContext.Instance.SaveAppSettings();
                GenerateTables();
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Refreshes the values of tables imported from external files. Only entries whose
        /// ImportTableInfos names a source file and whose import type is TableEntry are reloaded,
        /// and only after the user confirms; with no such entries nothing is asked.
        /// </summary>
        private void View_ReloadValuesFromSource(object sender, EventArgs e)
        {
            try
            {
                var entriesToReload = _view.TableEditorData.TableLibrary.TableEntries.Values
                    .Where(x => x.ImportTableInfos?.SourceFile != null && x.ImportTableInfos.ImportType == ImportTableEntryType.TableEntry)
                    .ToList(); //Subset of tables that have values from a source file
                if (entriesToReload.Count > 0)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlTableEditorReloadExternalSourceTables");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblTableEditorReloadExternalSourceTables");
                    if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                    {
                        // The selected table id is kept before the tree is rebuilt, so the same
                        // table can be selected again afterwards; with no selection it is null and
                        // SelectTable does nothing.
                        string tableNodeId = (_view.SelectedTableNode?.Tag as TableModel)?.Id;

                        // Groups tables by a distinct key of their source file, so each file is
                        // downloaded and opened once even when several tables come from it.
                        var loadableTables = entriesToReload
                            .ToLookup(
                                x => x.ImportTableInfos.SourceFile.ToDistinctKey(),
                                x => x);

                        // Missing library documents are fetched first, so
                        // ExtractTablesFromExcelFile can then find them on disk.
                        TryDownloadLibraryDocuments(loadableTables);
                        foreach (var tables in loadableTables)
                        {
                            ExtractTablesFromExcelFile(tables.Key.OpenSaveEntry, tables);
                        }
                        GenerateTables();
                        SelectTable(tableNodeId, null);
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Parses the edited label as "id - name". For "12 - Gender" the first dash is at index 3,
        /// so the name is the text after it with leading spaces trimmed, "Gender"; the part before
        /// it, "12", is numeric and becomes id "0012". A label without a dash becomes the whole
        /// name and leaves the id unchanged.
        /// </summary>
        private void View_Table_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            try
            {
                // A null label leaves the node as it was.
                if (e.Label != null)
                {
                    // An empty label is rejected and editing restarts, so a table can never be
                    // given an empty label.
                    if (e.Label.Length == 0)
                    {
                        e.CancelEdit = true;
                        e.Node.BeginEdit();
                    }
                    else
                    {
                        TreeNode node = e.Node;
                        if (TableTreeModel.IsTableNode(node))
                        {
                            TableModel tableModel = node.Tag as TableModel;
                            if (tableModel != null)
                            {
                                // Only the first dash splits the label, so "A-B-C" gives the name
                                // "B-C" and the id "A".
                                int indexOfDash = e.Label.IndexOf('-');
                                tableModel.Name = e.Label.Substring(indexOfDash + 1, e.Label.Length - indexOfDash - 1).TrimStart();
                                if (e.Label.Split('-').Length>1)
                                {
                                    string id = e.Label.Split('-')[0].Trim();
                                    
                                    // A label starting with a dash gives an empty id, which leaves
                                    // the current id in place.
                                    if (!string.IsNullOrEmpty(id))
                                    {
                                        int numeric;
                                        if(int.TryParse(id, out numeric))
                                            tableModel.Id = id.PadLeft(4, '0'); //Table will have padleft 4 if id is numeric
                                        else
                                            tableModel.Id = id;
                                    }
                                }
                                // The node text is rebuilt from the model rather than kept as
                                // typed, so it shows the normalized id and name.
                                e.Node.Text = tableModel.LongName;
                                ProcessTabDetailVisibility();
                            }
                        }
                    }
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Saves first and closes afterwards; if SaveLibrary throws outside its own save block, the
        /// catch here runs and the editor stays open.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                SaveLibrary();
                _view.CloseTableEditor();
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Closes without saving and without raising TableEditor_DataChanged.
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseTableEditor();
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Forwards the view's close notification to the presenter's own Closed event.
        /// </summary>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            OnClosed(sender, e);
        }

        /// <summary>
        /// Null event arguments turn into an empty search, which SearchTables ignores.
        /// </summary>
        private void View_SearchTables_Clicked(object sender, SearchStringEventArgs e)
        {
            try
            {
                string search = e != null ? e.SearchValue : string.Empty;
                SearchTables(search);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Only hides the results panel; the results presenter and its data are kept.
        /// </summary>
        private void View_SearchTables_Closed(object sender, EventArgs e)
        {
            try
            {
                _view.ShowSearchTablesResults = false;
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Refreshes the selected node's display from the table changed in the detail tab.
        /// </summary>
        private void TableDetailControlPresenter_Table_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            try
            {
                if (e != null && e.Table != null)
                {
                    TableTreeModel.UpdateNodeContent(_view.SelectedTableNode, e.Table);
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Opens the custom template editor for the library's template. Returns quietly when there
        /// is no editor data or library. Each table is offered as a pair of display text "id -
        /// name" and id, such as "0012 - Gender" and "0012"; a library without entries offers an
        /// empty list.
        /// </summary>
        private void TableDetailControlPresenter_OpenCustomTemplateEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                TableEditorModel tableEditorData = _view.TableEditorData;
                if (tableEditorData == null)
                    return;
                TableLibrary tableLibrary = tableEditorData.TableLibrary;
                if (tableLibrary == null)
                    return;

                List<KeyValuePair<string, string>> tableIds = tableLibrary.TableEntries != null ? tableLibrary.TableEntries.Select(p => new KeyValuePair<string, string>(string.Format("{0} - {1}", p.Key, p.Value.Name), p.Key)).ToList() : new List<KeyValuePair<string, string>>();

                CustomTemplateModel data = new CustomTemplateModel
                {
                    CustomTemplateType = tableLibrary.CustomTemplateType,
                    CurrentTemplateId = tableLibrary.CustomTemplateId,
                    AllCustomControlTypes = tableLibrary.AllCustomControlTypes,
                    CurrentCustomType = TableCustomControlType.TableCustomControls.ToString(),
                    TableIds = tableIds
                };
                CustomTemplateEditorPresenter editor = _view.ShowCustomTemplateEditor(data);
                // Changes made in the template editor can alter the detail tab's columns, so the
                // tabs are refreshed when it reports a change.
                editor.CustomTemplate_DataChanged += CustomTemplateEditorPresenter_CustomTemplate_DataChanged;
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Same as the detail tab handler: the selected node is updated from the table changed in
        /// the entry tab.
        /// </summary>
        private void TableEntryControlPresenter_Table_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            try
            {
                if (e != null && e.Table != null)
                {
                    TableTreeModel.UpdateNodeContent(_view.SelectedTableNode, e.Table);
                }
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Opens the category of the clicked result and selects the table node whose text matches
        /// the result's name.
        /// </summary>
        private void SearchTablesResultsControlPresenter_SearchResult_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                SearchTableResultEntry entry = e.Object as SearchTableResultEntry;
                ExpandTreeNode(entry.Name, entry.Type, _view.TableTree);
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        private void CustomTemplateEditorPresenter_CustomTemplate_DataChanged(object sender, CustomTemplateEditorEventArgs e)
        {
            try
            {
                ProcessTabDetailVisibility();
            }
            catch (Exception e1)
            {
                ManageException(ErrorType.Information, e1);
            }
        }

        /// <summary>
        /// Raises TableEditor_DataChanged only when at least one handler is attached.
        /// </summary>
        private void OnTableEditor_DataChanged(object sender, TableEditorDataChangedEventArgs e)
        {
            if (TableEditor_DataChanged != null)
            {
                TableEditor_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises Closed only when at least one handler is attached.
        /// </summary>
        private void OnClosed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }

        /// <summary>
        /// Writes the library back to its document only when all of these hold: the library is
        /// stand-alone, the document is present and not read-only, the library has a package, and
        /// at least one table is marked changed. The document is locked for the write and unlocked
        /// in a finally block; if the lock cannot be taken nothing is written and no message is
        /// shown.
        /// </summary>
        private void SaveLibrary()
        {
            if (_view.TableEditorData.TableLibrary != null && _view.TableEditorData.TableLibrary.IsStandAlone)
            {
                if (_view.TableEditorData.LibraryDocument != null && !_view.TableEditorData.LibraryDocument.IsReadOnly)
                {
                    TableLibrary tableLibrary = _view.TableEditorData.GetTableLibraryObjectFromModel();
                    if (tableLibrary.Package != null)
                    {
                        // save only if data has changed
                        if (_view.TableEditorData.GetAllTable().Any(entry => entry.HasChanged) == true)
                        {
                            try
                            {
                                _view.ShowSavingIcon();
                                if(DocumentLibraryUtil.TryLockDocument(_view.TableEditorData.LibraryDocument))
                                {
                                    try
                                    {
                                        tableLibrary.Package.UpdatePart(tableLibrary);
                                        tableLibrary.Package.SavePackage(_view.TableEditorData.LibraryDocument);
                                    }
                                    finally
                                    {
                                        DocumentLibraryUtil.UnlockDocument(_view.TableEditorData.LibraryDocument);
                                    }
                                }
                                _view.HideSavingIcon();
                            }
                            catch (GenericException e1)
                            {
                                // Save failures inside this block are reported and swallowed, so
                                // View_Ok_Clicked still closes the editor after the message.
                                _view.HideSavingIcon();
                                string title = ResourceUtil.GetResource(_resourceManager, "ttlTableEditorview_Ok_ClickedSaveTablesError");
                                _view.ShowError(new ErrorMessage(ErrorType.Error, title, e1.Message, null));
                            }
                            catch (Exception e1)
                            {
                                _view.HideSavingIcon();
                                ManageException(ErrorType.Information, "ttlTableEditorview_Ok_ClickedSaveTablesError", "lblTableEditorview_Ok_ClickedSaveTablesError", e1);
                            }
                        }
                    }
                }
            }
            // Raised even when nothing was saved, so listeners always receive the final model
            // after OK.
            OnTableEditor_DataChanged(this, new TableEditorDataChangedEventArgs(_view.TableEditorData));
        }

        /// <summary>
        /// Builds the tree from the view's current model, with the ShowHiddenTables setting
        /// deciding how empty tables are treated.
        /// </summary>
        private void GenerateTables()
        {
            _view.TableTree.CreateTree(_view.TableEditorData, ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowHiddenTables, false));
        }

        /// <summary>
        /// Selects the model's current table and entry through the view's selection property;
        /// unlike the public SelectTable it needs the entry presenter to exist whenever a current
        /// entry is set.
        /// </summary>
        private void SelectTable()
        {
            if (_view.TableEditorData != null && _view.TableEditorData.CurrentTableMetadata != null)
            {
                _view.SelectedTableNode = _view.TableTree.GetTableNode(_view.TableEditorData.CurrentTableMetadata.Id);
                if (_view.TableEditorData.CurrentTableEntry != null)
                {
                    _tableEntryControlPresenter.SelectValue(_view.TableEditorData.CurrentTableEntry.Value);
                }
            }
        }

        /// <summary>
        /// Returns the node's own TableModel instance, so changes made by the detail presenters
        /// land in the model the tree holds. A node without a TableModel gives a new empty
        /// TableModel, so the presenters never receive null.
        /// </summary>
        private TableModel GetTableModelFromNode(TreeNode node)
        {
            TableModel tableModel = new TableModel();
            if (node != null && node.Tag != null && (node.Tag is TableModel))
            {
                tableModel = node.Tag as TableModel;
                // Update CustomColumns with empty columns to manage table's entries
                if (_view.TableEditorData != null && _view.TableEditorData.TableLibrary != null && !string.IsNullOrEmpty(_view.TableEditorData.TableLibrary.CustomTemplateId))
                {
                    // When the library names a custom template, its table-level controls supply
                    // the custom columns, so entries show the template's columns even when empty.
                    CustomTemplate customTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(_view.TableEditorData.TableLibrary.CustomTemplateId, _view.TableEditorData.TableLibrary.CustomTemplateType);
                    if (customTemplate != null)
                    {
						if (customTemplate.CustomControls.ContainsKey(TableCustomControlType.TableCustomControls.ToString()))
						{
							tableModel.CustomColumns = customTemplate.CustomControls[TableCustomControlType.TableCustomControls.ToString()].GetCustomColumn(string.Empty);
						}
                    }
                }
                tableModel.EditCustomTemplateEnabled = _view.TableEditorData.EditCustomTemplateEnabled;
            }
            return tableModel;
        }

        /// <summary>
        /// Creates an empty table in the given category with a new id built from a localized prefix
        /// and a localized default name. The entry is stored with indexer assignment, so an
        /// existing entry with the same id would be replaced. The table is marked changed, added to
        /// the model and tree, and its node becomes the selection before the tabs are refreshed.
        /// </summary>
        private void AddTableToCategory(TableType category)
        {
            string namNewTableName = ResourceUtil.GetResource(_resourceManager, "namNewTableName");
            string namNewTablePrefixId = ResourceUtil.GetResource(_resourceManager, "namNewTablePrefixId");
            string tableId = _view.TableEditorData.GetNewTableId(namNewTablePrefixId);

            Almevan.Shared.Table.Table table = new Almevan.Shared.Table.Table
            {
                Id = tableId,
                Name = namNewTableName,
                Type = category
            };

            TableModel tableModel = null;
            TableMetadata tableMetadata = new TableMetadata
            {
                Id = tableId,
                Name = namNewTableName,
                Type = category,
                Table = table
            };
            _view.TableEditorData.TableLibrary.TableEntries[tableId] = tableMetadata;
            tableModel = new TableModel(tableMetadata, _view.TableEditorData.TableLibrary, _view.TableEditorData.IsReadOnly);
            tableModel.HasChanged = true;
            _view.TableEditorData.AddTable(tableModel);
            _view.SelectedTableNode = _view.TableTree.AddNodeToList(tableModel);

            ProcessTabDetailVisibility();
        }

        /// <summary>
        /// Enables or disables tree commands: adding needs only editable data, while copy, rename
        /// and delete also need a table node selected and paste needs a remembered copy.
        /// </summary>
        private void ProcessMenuVisibility()
        {
            // True when the data is not read-only; every command below requires it.
            bool readOnly = _view.TableEditorData.IsReadOnly == false;
            _view.AddEnabled = readOnly;
            _view.AddHL7TableEnabled = readOnly;
            _view.AddUserTableEnabled = readOnly;
            _view.AddLocalTableEnabled = readOnly;
            _view.AddPreLoadedTableEnabled = readOnly;
            _view.CopyEnabled = readOnly && TableTreeModel.IsTableNode(_view.SelectedTableNode);
            _view.PasteEnabled = readOnly && _copyNode != null;
            _view.RenameEnabled = readOnly && TableTreeModel.IsTableNode(_view.SelectedTableNode);
            _view.DeleteEnabled = readOnly && TableTreeModel.IsTableNode(_view.SelectedTableNode);
        }

        /// <summary>
        /// Shows or hides the detail and entry tabs depending on whether the selected node holds a
        /// TableModel, creating each child presenter once and hooking its events, then displays the
        /// selected table in them. Category nodes or an empty selection drop both presenters and
        /// hide their tabs.
        /// </summary>
        private void ProcessTabDetailVisibility()
        {
            #region Detail TabControl

            bool showTabDetail = false;
            bool showConfigurationTab = false;
            bool allowToEditTableEntry = false;

            if (_view.SelectedTableNode != null && _view.SelectedTableNode.Tag != null && _view.SelectedTableNode.Tag.GetType().Name == "TableModel")
            {
                showTabDetail = true;
                showConfigurationTab = true;
                if (_view.SelectedTableNode.Tag is TableModel)
                {
                    allowToEditTableEntry = true;
                }
            }

            // The selected tab is saved before tabs are shown or hidden and restored afterwards,
            // so toggling tab pages does not move the user to another tab.
            TabDetail tabSelected = _view.SelectedTabDetail;

            if (!showConfigurationTab)
            {
                _tableDetailControlPresenter = null;
                _view.HideTableDetailControl();
            }
            else if (_tableDetailControlPresenter == null)
            {
                _tableDetailControlPresenter = _view.ShowTableDetailControl((int)TabDetail.TableDetail);
                _tableDetailControlPresenter.Table_DataChanged += TableDetailControlPresenter_Table_DataChanged;
                _tableDetailControlPresenter.OpenCustomTemplateEditor_Clicked += TableDetailControlPresenter_OpenCustomTemplateEditor_Clicked;
            }

            if (!allowToEditTableEntry)
            {
                _tableEntryControlPresenter = null;
                _view.HideTableEntryControl();
            }
            else if (_tableEntryControlPresenter == null)
            {
                _tableEntryControlPresenter = _view.ShowTableEntryControl((int)TabDetail.DataDetail);
                _tableEntryControlPresenter.Table_DataChanged += TableEntryControlPresenter_Table_DataChanged;
            }

            if (!showTabDetail)
            {
                _view.HideConfigurationTabDetail();
            }
            else
            {
                _view.ShowConfigurationTabDetail();
            }

            if (_view.SelectedTabDetail != tabSelected)
            {
                _view.SelectedTabDetail = tabSelected;
            }

            // Each presenter gets a model from GetTableModelFromNode, which also refreshes custom
            // columns and the template edit flag before display.
            if (_tableDetailControlPresenter != null && _view.SelectedTabDetail == TabDetail.TableDetail)
            {
                TableModel tableModel = GetTableModelFromNode(_view.SelectedTableNode);
                _tableDetailControlPresenter.DisplayData(tableModel);
            }

            if (_tableEntryControlPresenter != null && _view.SelectedTabDetail == TabDetail.TableDetail)
            {
                TableModel tableModel = GetTableModelFromNode(_view.SelectedTableNode);
                _tableEntryControlPresenter.DisplayData(tableModel);
            }
            #endregion Detail TabControl
        }

        /// <summary>
        /// Searches the model and fills the results panel, then shows it. An empty search string
        /// changes nothing, leaving earlier results and panel state as they were.
        /// </summary>
        private void SearchTables(string search)
        {
            if (!string.IsNullOrEmpty(search))
            {
                var resultEntries = new List<SearchResultEntry>();
                var result = _view.TableEditorData.SearchTables(search);
                var provider = _view.IconProviderInstance;
                foreach (var entry in result)
                {
                    var resultEntry = new SearchTableResultEntry(entry.Name, entry.Type, provider);
                    resultEntries.Add(resultEntry);
                }
                _searchTablesResultsControlPresenter.DisplayData(resultEntries);
                _view.ShowSearchTablesResults = true;
            }
        }

        /// <summary>
        /// Picks the category root node for the table type; any type other than the four listed is
        /// ignored.
        /// </summary>
        private void ExpandTreeNode(string name, TableType type, TableTreeModel tableTreeModel)
        {
            switch (type)
            {
                case TableType.HL7:
                    Expand(name, tableTreeModel.HL7TableMainNode);
                    break;

                case TableType.Local:
                    Expand(name, tableTreeModel.LocalTableMainNode);
                    break;

                case TableType.PreLoaded:
                    Expand(name, tableTreeModel.PreLoadedTableMainNode);
                    break;

                case TableType.User:
                    Expand(name, tableTreeModel.UserTableMainNode);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Expands the category and selects the first child whose text equals the name exactly;
        /// with no match the category is only expanded.
        /// </summary>
        private void Expand(string name, TreeNode mainNode)
        {
            List<TreeNode> tableNodes = CollectionUtil.GetListFromEnumerator<TreeNode>(mainNode.Nodes.GetEnumerator());
            mainNode.Expand();

            TreeNode existingNode = tableNodes.FirstOrDefault(p => p.Text == name);
            if (existingNode != null)
            {
                _view.SelectedTableNode = existingNode;
            }
        }

        /// <summary>
        /// Downloads only library documents not yet present locally. The loading icon is hidden in
        /// the finally block even when a download throws, and the exception then reaches
        /// View_ReloadValuesFromSource's handler.
        /// </summary>
        private void TryDownloadLibraryDocuments(ILookup<DistinctOpenSaveEntryKey, TableMetadata> tablesForFiles)
        {
            try
            {
                _view.ShowLoadingIcon();
                foreach (var tables in tablesForFiles.Where(x => x.Key.OpenSaveEntry.UseLibrary && !x.Key.OpenSaveEntry.LocalExists))
                {
                    LibraryUtil.DownloadLibraryDocument(tables.Key.OpenSaveEntry);
                }
            }
            finally
            {
                _view.HideLoadingIcon();
            }
        }

        /// <summary>
        /// Reloads the entries of every table imported from one file. If the file exists locally,
        /// the workbook is read once and each table takes its worksheet from the first import
        /// column that names one; First throws when no column does, which ends the reload in the
        /// caller's handler. If the file is missing, the user can cut the tables loose from it
        /// instead.
        /// </summary>
        private void ExtractTablesFromExcelFile(OpenSaveEntry openSaveEntry, IEnumerable<TableMetadata> originalTables)
        {
            if (openSaveEntry.LocalExists)
            {
                var excelContent = ExcelUtil.GetExcelFile(openSaveEntry.LocalFullName);
                foreach (var table in originalTables)
                {
                    List<ImportTableInfosExcelColumn> columns = table.ImportTableInfos.ExcelColumns;
                    var worksheetName = columns.First(x => !string.IsNullOrEmpty(x.WorksheetName)).WorksheetName;
                    var worksheet = excelContent.Worksheets.FirstOrDefault(x => x.Name == worksheetName);
                    var newValues = _extractTablesFromFileService.CreateTableMetadataFromWorksheet(worksheet, columns);

                    // Only the entries are taken from the freshly read worksheet; the table's
                    // other metadata stays as it was.
                    table.Table.Entries = newValues.Table.Entries;
                    var tableModelNew = new TableModel(table, _view.TableEditorData.TableLibrary, _view.TableEditorData.IsReadOnly);
                    // Marked changed so a later OK writes the reloaded values through SaveLibrary.
                    tableModelNew.HasChanged = true;
                    // The table is removed from the editor model and then placed in the library
                    // entries and the model again under the same id.
                    _view.TableEditorData.RemoveTable(table.Id);
                    _view.TableEditorData.TableLibrary.TableEntries.Add(table.Id, table);
                    _view.TableEditorData.AddTable(tableModelNew);
                }
            }
            else
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlTableEditorReloadExternalSourceMissing");
                string message = ResourceUtil.GetResource(_resourceManager, "lblTableEditorReloadExternalSourceMissing");
                if (_view.ShowQuestion(new QuestionMessage(title, string.Format(message, openSaveEntry.DisplayFullName), MessageBoxButton.YesNo)) == DialogResult.Yes)
                {
                    foreach (var table in originalTables)
                    {
                        // Clearing the import information means these tables no longer match the
                        // reload filter, which requires a source file, so they are not offered
                        // again.
                        table.ImportTableInfos = null;
                    }
                }
            }
        }
    }
}
