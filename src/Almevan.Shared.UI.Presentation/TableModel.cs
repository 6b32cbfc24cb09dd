/*
 * Wraps a table and its metadata as an editable presentation model, and arranges such models into
 * a tree with one main node for each table type. TableModel reads each property from the loaded
 * table first and falls back to the metadata. It writes each change to both objects and raises
 * DataChanged, so a listener can cancel the edit and roll it back. Edits to single entries and
 * changes to the entry list are re-raised through the same event and clear the cached counts.
 * GetObjectFromModel or GetTableMetadataObjectFromModel copies the entry models back into the
 * table before handing it out. TableTreeModel builds, searches and updates the tree nodes, and
 * tags each table node with its TableModel.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.Util;
using System.Linq;
using Almevan.Shared.Table;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presentation model over one table. It keeps the table, its metadata and the entry models in
    /// step, and reports every accepted edit through DataChanged.
    /// </summary>
    public class TableModel : ICustomColumnModel
    {
        #region Members

        /// <summary>
        /// Loaded table content. It is null when the metadata yields no table, and the property
        /// getters then fall back to _tableMetadata.
        /// </summary>
        private Table.Table _table;
        /// <summary>
        /// Metadata that describes the table. The default constructor creates an empty one; the
        /// other constructor takes the caller's instance. Its Id, Name and Type are written
        /// alongside the table's.
        /// </summary>
        private TableMetadata _tableMetadata;
        /// <summary>
        /// Entry models shown for editing. The constructor builds them sorted by entry value, and
        /// export copies them back into _table.Entries. The model stays subscribed to the list's
        /// ListChanged and to each item's Data_Changed.
        /// </summary>
        private BindingList<TableEntryModel> _tableEntryList;
        private List<CustomColumn> _customColumns;

        /// <summary>
        /// Metadata Id as captured at construction and after each pass through the Id setter; it is
        /// exposed through OldId.
        /// </summary>
        private string _oldId;

        #endregion

        #region Properties

        /// <summary>
        /// This property is used to indicate if the the model is in Read only mode or not. If it is in Read Model, no change can be done on the values.
        /// </summary>
        public bool IsReadOnly { get; set; }

        public bool EditCustomTemplateEnabled { get; set; }
        
        /// <summary>
        /// Set to true by accepted edits that reach the metadata and by any entry or list change.
        /// No code in this class sets it back to false.
        /// </summary>
        public bool HasChanged { get; set; }

        /// <summary>
        /// Library whose TableEntries dictionary is re-keyed when the table Id changes. The Id
        /// setter uses it whenever _table exists and the Id actually changes.
        /// </summary>
        public TableLibrary TableLibrary { get; set; }

        public string OldId
        {
            get
            {
                return _oldId;
            }
        }

        /// <summary>
        /// The table's value takes precedence over the metadata's; an empty string is returned when
        /// neither object exists.
        /// </summary>
        public string Id
        {
            get
            {
                if (_table != null)
                {
                    return _table.Id;
                }
                
                if (_tableMetadata != null)
                {
                    return _tableMetadata.Id;
                }
                
                return string.Empty;
            }

            // Two-stage update. The table Id changes first, with one event and the library
            // re-keying. Then the metadata Id is mirrored, and it raises its own event only if the
            // table stage did not.
            set
            {
                bool idChanged = false;
                // Null becomes an empty string, so the comparisons below treat null and empty as
                // the same Id.
                value = value == null ? string.Empty : value;

                if (_table != null)
                {
                    // Read-only models and unchanged values skip both the update and the event.
                    if (!IsReadOnly && value != _table.Id)
                    {
                        string oldId = _table.Id;
                        // The new Id is applied before the event, so handlers see the updated
                        // model; a cancelled event puts oldId back.
                        _table.Id = value;

                        DataChangedEventArgs eventArgs = new DataChangedEventArgs(this, PROPERTY_ID, oldId, value);
                        this.OnDataChanged(PROPERTY_ID, eventArgs);

                        if (eventArgs.Cancelled)
                        {
                            _table.Id = oldId;
                            return;
                        }

                        // Re-keys the library entry by moving the metadata stored under the old Id
                        // to the new Id. For example, renaming 12 to 13 removes key 12 and adds
                        // key 13 with the same metadata object.
                        TableMetadata tableMetadata = TableLibrary.TableEntries.GetValueOrDefault(oldId);

                        if (tableMetadata != null)
                        {
                            TableLibrary.TableEntries.Remove(oldId);
                            TableLibrary.TableEntries.Add(_table.Id, tableMetadata);
                        }
                        // Records that the event was already raised for this change, so the
                        // metadata stage below updates silently.
                        idChanged = true;
                    }
                }

                if (_tableMetadata != null)
                {
                    if (!IsReadOnly && value != _tableMetadata.Id)
                    {
                        // HasChanged is raised in this metadata stage for any Id change that
                        // passes the read-only and equality checks.
                        HasChanged = true;
                        string oldAlternativeTableId = _tableMetadata.Id;
                        _tableMetadata.Id = value;

                        if (!idChanged)
                        {
                            DataChangedEventArgs eventArgs = new DataChangedEventArgs(this, PROPERTY_ID, oldAlternativeTableId, value);
                            this.OnDataChanged(PROPERTY_ID, eventArgs);

                            if (eventArgs.Cancelled)
                            {
                                // Restores from the event's OldValue, which holds the previous
                                // metadata Id passed in above.
                                _tableMetadata.Id = eventArgs.OldValue as string;
                                return;
                            }
                        }                        
                    }

                    // _oldId follows the metadata Id even when nothing changed or the model is
                    // read-only. After a cancel, the method returns before reaching this line.
                    _oldId = _tableMetadata.Id;
                }
            }
        }

        public string Name
        {
            get
            {
                if (_table != null)
                {
                    return _table.Name;
                }

                if (_tableMetadata != null)
                {
                    return _tableMetadata.Name;
                }

                return string.Empty;
            }

            // Same two-stage pattern as Id: the table is updated with one event, then the metadata
            // is mirrored. There is no library re-keying here.
            set
            {
                bool nameChanged = false;

                value = value == null ? string.Empty : value;

                if (_table != null)
                {
                    if (!IsReadOnly && value != _table.Name)
                    {
                        string oldName = _table.Name;
                        _table.Name = value;

                        DataChangedEventArgs eventArgs = new DataChangedEventArgs(this, PROPERTY_NAME, oldName, value);
                        this.OnDataChanged(PROPERTY_NAME, eventArgs);

                        if (eventArgs.Cancelled)
                        {
                            _table.Name = eventArgs.OldValue as string;
                            return;
                        }
                        nameChanged = true;
                    }                    
                }

                if (_tableMetadata != null)
                {
                    if (!IsReadOnly && value != _tableMetadata.Name)
                    {
                        HasChanged = true;
                        string oldAlternativeTableName = _tableMetadata.Name;
                        _tableMetadata.Name = value;

                        if (!nameChanged)
                        {
                            DataChangedEventArgs eventArgs = new DataChangedEventArgs(this, PROPERTY_NAME, oldAlternativeTableName, value);
                            this.OnDataChanged(PROPERTY_NAME, eventArgs);

                            if (eventArgs.Cancelled)
                            {
                                // Cancelling at this point reverts only the metadata Name. No
                                // early return is needed because this is the last step.
                                _tableMetadata.Name = eventArgs.OldValue as string;
                            }                            
                        }                        
                    }                    
                }
            }
        }

        /// <summary>
        /// Read-only. It comes from the table when loaded, otherwise from the metadata, and is
        /// empty when neither exists.
        /// </summary>
        public string LongName
        {
            get
            {
                if (_table != null)
                {
                    return _table.LongName;
                }

                if (_tableMetadata != null)
                {
                    return _tableMetadata.LongName;
                }

                return string.Empty;
            }
        }

        public TableType Type
        {
            get
            {
                if (_table != null)
                {
                    return _table.Type;
                }

                if (_tableMetadata != null)
                {
                    return _tableMetadata.Type;
                }

                // HL7 is returned when neither object exists, so TypeName and AddNodeToList treat
                // such a model as an HL7 table.
                return TableType.HL7;
            }
            // Follows the Name pattern. On cancel, the boxed OldValue is cast back to TableType.
            set
            {
                bool typeChanged = false;

                if (_table != null)
                {
                    if (!IsReadOnly && value != _table.Type)
                    {
                        TableType oldType = _table.Type;
                        _table.Type = value;

                        DataChangedEventArgs eventArgs = new DataChangedEventArgs(this, PROPERTY_TYPE, oldType, value);
                        this.OnDataChanged(PROPERTY_TYPE, eventArgs);

                        if (eventArgs.Cancelled)
                        {
                            _table.Type = (TableType)eventArgs.OldValue;
                            return;
                        }
                        typeChanged = true;
                    }                    
                }

                if (_tableMetadata != null)
                {
                    if (!IsReadOnly && value != _tableMetadata.Type)
                    {
                        HasChanged = true;
                        TableType oldTableType = _tableMetadata.Type;
                        _tableMetadata.Type = value;

                        if (!typeChanged)
                        {
                            DataChangedEventArgs eventArgs = new DataChangedEventArgs(this, PROPERTY_TYPE, oldTableType, value);
                            this.OnDataChanged(PROPERTY_TYPE, eventArgs);

                            if (eventArgs.Cancelled)
                            {
                                _tableMetadata.Type = (TableType)eventArgs.OldValue;
                            }                            
                        }                        
                    }                    
                }    
            }
        }

        /// <summary>
        /// Display text for the current Type, produced by TableTypeUtil.
        /// </summary>
        public string TypeName
        {
            get
            {
                return TableTypeUtil.GetDisplayName(Type);
            }
        }


        /// <summary>
        /// Cached count from the table. ResetCount clears it to null, and null is also returned
        /// when no table is loaded.
        /// </summary>
        public string CountStructure
        {
            get
            {
                if (_table != null)
                {
                    return _table.CountStructure;
                }

                return null;
            }
        }

        public BindingList<TableEntryModel> TableEntries
        {
            get
            {
                return _tableEntryList;
            }

            // Swaps in a new entry list. It creates an empty table when none exists, so the
            // entries have a target on export. It unhooks ListChanged from the previous list, then
            // hooks the new list and each of its items.
            set
            {
                if (!IsReadOnly && value != _tableEntryList)
                {
                    if (_table == null)
                    {
                        _table = new Table.Table();
                    }

                    if (_tableEntryList != null)
                    {
                        _tableEntryList.ListChanged -= TableEntryModelList_ListChanged;
                    }

                    _tableEntryList = value;

                    foreach (TableEntryModel tableEntryModel in _tableEntryList)
                    {
                        // Removing the handler before adding it keeps a single subscription for an
                        // item that was already hooked once.
                        tableEntryModel.Data_Changed -= TableEntryModel_DataChanged;  // update 2015-06-21 added to avoid multiple notification event
                        tableEntryModel.Data_Changed += TableEntryModel_DataChanged;
                    }

                    _tableEntryList.ListChanged += TableEntryModelList_ListChanged;
                }
            }
        }

        /// <summary>
        /// The tree uses this to hide empty tables. It is false when the list is absent or has no
        /// items.
        /// </summary>
        public bool ContainsTableEntry
        {
            get
            {
                return _tableEntryList != null && TableEntries.Count > 0;
            }
        }

        /// <summary>
        /// Stored only on the metadata. It reads as null without metadata; writes are ignored when
        /// read-only or when there is no metadata.
        /// </summary>
        public ImportTableInfos ImportTableInfos
        {
            get
            {
                if (_tableMetadata == null)
                {
                    return null;
                }

                return _tableMetadata.ImportTableInfos;
            }

            set
            {
                if (!IsReadOnly && _tableMetadata != null)
                {
                    _tableMetadata.ImportTableInfos = value;
                }
            }
        }

        public bool ContainsImportTableInfos
        {
            get
            {
                return _tableMetadata != null && _tableMetadata.ContainsImportTableInfos;
            }
        }

        #endregion

        #region CTOR

        /// <summary>
        /// Starts with fresh metadata and no table or entries, so the getters read the metadata and
        /// TableEntries stays null until assigned.
        /// </summary>
        public TableModel()
        {
            _tableMetadata = new TableMetadata();
        }

        /// <summary>
        /// Loads the table from the metadata and wraps each entry in a TableEntryModel, sorted by
        /// Value with null treated as empty. For example, values null, B, A give the order null, A,
        /// B.
        /// </summary>
        public TableModel(TableMetadata tableMetadata, TableLibrary tableLibrary, bool isReadOnly)
        {
            _tableMetadata = tableMetadata;
            IsReadOnly = isReadOnly;
            TableLibrary = tableLibrary;

            try
            {
                // Any exception from loading or wrapping is caught below. The model then keeps
                // whatever was set before the failure, such as metadata without an entry list.
                _table = _tableMetadata.LoadOrCreateTable();

                if (_table != null)
                {
                    _tableEntryList = new BindingList<TableEntryModel>();

                    if (_table.Entries != null)
                    {
                        IEnumerable<TableEntry> orderedEnumerable = _table.Entries.OrderBy(e => e.Value != null ? e.Value : string.Empty);

                        foreach (TableEntry tableEntry in orderedEnumerable)
                        {
                            TableEntryModel tableEntryModel = new TableEntryModel(tableEntry, isReadOnly);
                            tableEntryModel.Data_Changed += TableEntryModel_DataChanged;

                            _tableEntryList.Add(tableEntryModel);
                        }
                    }

                    // The list handler is hooked only after all entries are added, so the initial
                    // Add calls raise no handled ListChanged and leave HasChanged false.
                    _tableEntryList.ListChanged += TableEntryModelList_ListChanged;
                }

                // _oldId is assigned inside the try, so it stays null if loading throws first.
                if (_tableMetadata != null)
                {
                    _oldId = _tableMetadata.Id;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region TableEntryModel

        /// <summary>
        /// Re-raises an entry edit with the entry's own sender and args. An edit to the entry's
        /// value also clears the count caches through ResetCount.
        /// </summary>
        private void TableEntryModel_DataChanged(object sender, DataChangedEventArgs e)
        {
            HasChanged = true;
            //Re raise the event with the modification done on table entry.
            this.OnDataChanged(sender, e);

            if (e.PropertyName == TableEntryModel.PROPERTY_VALUE)
            {
                ResetCount();
            }
        }

        /// <summary>
        /// Any list change re-subscribes every item, so newly inserted items get their Data_Changed
        /// hooked. The unsubscribe first stops items that are already hooked from getting a second
        /// handler.
        /// </summary>
        private void TableEntryModelList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_tableEntryList != null)
            {
                HasChanged = true;

                // subscribe to datachanged in all items; it was added 2015-06-21 as protection agaisnt multiple subscription when list is updated; probably poor pattern of update to the list though.
                foreach (TableEntryModel tableEntryModel in _tableEntryList)
                {
                    tableEntryModel.Data_Changed -= TableEntryModel_DataChanged;
                    tableEntryModel.Data_Changed += TableEntryModel_DataChanged;
                }

                // Raised with the list as sender and empty event args, so listeners get a change
                // notice without property details.
                this.OnDataChanged(sender, new DataChangedEventArgs());
            }

            // when row added, the count will be reset when resizing section, no need to double.
            // if row edited, removed or moved then the count must be reset.
            if (e.ListChangedType != ListChangedType.ItemAdded)
            {
                ResetCount();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// On each call, rebuilds _table.Entries from the entry models in list order and replaces
        /// any previous list. Returns null when no table is loaded.
        /// </summary>
        public Table.Table GetObjectFromModel()
        {
            if (_table != null)
            {
                _table.Entries = new List<TableEntry>();

                if (_tableEntryList != null)
                {
                    foreach (TableEntryModel tableEntryModel in _tableEntryList)
                    {
                        _table.Entries.Add(tableEntryModel.GetObjectFromModel());
                    }
                }
            }            

            return _table;
        }

        /// <summary>
        /// Same rebuild as GetObjectFromModel, then attaches the table to the metadata. When no
        /// table exists, the metadata is returned without a table assigned.
        /// </summary>
        public TableMetadata GetTableMetadataObjectFromModel()
        {
            if (_table != null)
            {
                _table.Entries = new List<TableEntry>();

                if (_tableEntryList != null)
                {
                    foreach (TableEntryModel tableEntryModel in _tableEntryList)
                    {
                        _table.Entries.Add(tableEntryModel.GetObjectFromModel());
                    }
                }

                _tableMetadata.Table = _table;
            }

            return _tableMetadata;
        }

        /// <summary>
        /// Clears the table's cached CountStructure and asks every entry model to clear its own
        /// count.
        /// </summary>
        public void ResetCount()
        {
            if (_table != null)
            {
                _table.CountStructure = null;
            }

            if (TableEntries != null)
            {
                foreach (TableEntryModel t in TableEntries)
                {
                    t.ResetCount();
                }
            }
        }

        /// <summary>
        /// Writes the type to both objects directly. Unlike the Type setter, it raises no event,
        /// does not set HasChanged and has no cancel path.
        /// </summary>
        public void ChangeType(TableType newType)
        {
            if (!IsReadOnly)
            {
                if (_table != null)
                {
                    _table.Type = newType;
                }

                if (_tableMetadata != null)
                {
                    _tableMetadata.Type = newType;
                }
            }
        }

        #endregion

        #region Event

        public event EventHandler<DataChangedEventArgs> DataChanged;

        /// <summary>
        /// The sender passed on is chosen by the caller. Property edits pass the property-name
        /// constant, entry edits pass the entry's sender, and list changes pass the list.
        /// </summary>
        private void OnDataChanged(object sender, DataChangedEventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, e);
            }
        }

        #endregion   

        #region ICustomColumnModel

        /// <summary>
        /// Created empty on first read, so callers never get null unless null is assigned through
        /// the setter.
        /// </summary>
        public List<CustomColumn> CustomColumns
        {
            get
            {
                if (_customColumns == null)
                {
                    _customColumns = new List<CustomColumn>();
                }

                return _customColumns;
            }

            set
            {
                _customColumns = value;
            }
        }

        /// <summary>
        /// Visible columns ordered by Sequence. A new list is built on each read, so adding or
        /// removing items in it leaves CustomColumns unchanged.
        /// </summary>
        public List<CustomColumn> VisibleCustomColumns
        {
            get
            {
                return CustomColumns
                    .Where(c => c.Visible)
                    .OrderBy(c => c.Sequence)
                    .ToList();
            }
        }

        /// <summary>
        /// Exposes the entry models as ICustomColumnEntryModel in list order. A fresh list is built
        /// each time, and it is empty when TableEntries is null.
        /// </summary>
        public List<ICustomColumnEntryModel> CustomColumnsEntries
        {
            get
            {
                List<ICustomColumnEntryModel> customColumnEntryList = new List<ICustomColumnEntryModel>();

                if (TableEntries != null)
                {
                    foreach (TableEntryModel tableEntryModel in TableEntries)
                    {
                        customColumnEntryList.Add(tableEntryModel);
                    }
                }

                return customColumnEntryList;
            }
        }
        #endregion

        #region Constant

        /// <summary>
        /// Property names used in DataChangedEventArgs; the property setters also pass them as the
        /// event sender.
        /// </summary>
        public static string PROPERTY_ID = "Id";
        public static string PROPERTY_NAME = "Name";
        public static string PROPERTY_TYPE = "Type";

        #endregion
    }

    /// <summary>
    /// Holds the four top-level tree nodes, one for each TableType, and files TableModel nodes
    /// under them as direct children.
    /// </summary>
    public class TableTreeModel
    {

        #region Members

        TreeNode _hL7TableMainNode;
        TreeNode _userTableMainNode;
        TreeNode _localTableMainNode;
        TreeNode _preLoadedTableMainNode;

        #endregion


        #region Properties
        /// <summary>
        /// Each main node is created on first read when unset, so the tree functions below always
        /// get a node to work with.
        /// </summary>
        public TreeNode HL7TableMainNode
        {
            get 
            {
                if (_hL7TableMainNode == null) 
                {
                    _hL7TableMainNode = new TreeNode();
                }
                return _hL7TableMainNode;
            }
            set
            {
                _hL7TableMainNode = value;
            }
        }

        public TreeNode UserTableMainNode
        {
            get 
            {
                if (_userTableMainNode == null) 
                {
                    _userTableMainNode = new TreeNode();
                }
                return _userTableMainNode; 
            }
            set
            {
                _userTableMainNode = value;
            }
        }

        public TreeNode LocalTableMainNode
        {
            get 
            {
                if (_localTableMainNode == null) 
                {
                    _localTableMainNode = new TreeNode();
                }
                return _localTableMainNode;
            }
            set
            {
                _localTableMainNode = value;
            }
        }

        public TreeNode PreLoadedTableMainNode
        {
            get 
            {
                if (_preLoadedTableMainNode == null) 
                {
                    _preLoadedTableMainNode = new TreeNode();
                }
                return _preLoadedTableMainNode; 
            }
            set
            {
                _preLoadedTableMainNode = value;
            }
        }

        #endregion


        #region Constructors

        public TableTreeModel() { }

        /// <summary>
        /// Shares the source's TreeNode instances rather than copying them. Reading through the
        /// getters creates any missing main nodes on the source first.
        /// </summary>
        public TableTreeModel(TableTreeModel tableTree)
        {
            _hL7TableMainNode = tableTree.HL7TableMainNode;
            _userTableMainNode = tableTree.UserTableMainNode;
            _localTableMainNode = tableTree.LocalTableMainNode;
            _preLoadedTableMainNode = tableTree.PreLoadedTableMainNode;
        }

        /// <summary>
        /// Any of these may be null; the getters create a replacement on first read.
        /// </summary>
        public TableTreeModel(TreeNode hL7TableMainNode, TreeNode userTableMainNode, TreeNode localTableMainNode, TreeNode preLoadedTableMainNode)
        {
            _hL7TableMainNode = hL7TableMainNode;
            _userTableMainNode = userTableMainNode;
            _localTableMainNode = localTableMainNode;
            _preLoadedTableMainNode = preLoadedTableMainNode;
        }

        #endregion

        #region Node

        /// <summary>
        /// True only for nodes tagged with a TableModel, which tells table nodes apart from the
        /// four main nodes.
        /// </summary>
        public static bool IsTableNode(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.Tag is TableModel)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Render

        /// <summary>
        /// Rebuilds all four sections from the editor data, one section per table list. With
        /// hideEmptyTable set, tables without entries are left out.
        /// </summary>
        public void CreateTree(TableEditorModel tableEditorData, bool hideEmptyTable)
        {
            if (tableEditorData != null)
            {
                ProcessMainNode(HL7TableMainNode, tableEditorData.HL7Table.ToList<TableModel>(), hideEmptyTable);
                ProcessMainNode(UserTableMainNode, tableEditorData.UserTable.ToList<TableModel>(), hideEmptyTable);
                ProcessMainNode(LocalTableMainNode, tableEditorData.LocalTable.ToList<TableModel>(), hideEmptyTable);
                ProcessMainNode(PreLoadedTableMainNode, tableEditorData.PreLoadedTable.ToList<TableModel>(), hideEmptyTable);
            }
        }

        /// <summary>
        /// Clears the existing children, then adds one node per table ordered by Id as a string, so
        /// 10 sorts before 9.
        /// </summary>
        private static void ProcessMainNode(TreeNode currentNode, List<TableModel> tables, bool hideEmptyTable)
        {
            if (currentNode != null && tables != null)
            {
                currentNode.Nodes.Clear();

                foreach (TableModel tableModel in tables.OrderBy(p => p.Id))
                {
                    if (!hideEmptyTable || tableModel.ContainsTableEntry)
                    {
                        TreeNode tableNode = CreateTableNode(tableModel);

                        if (tableNode != null)
                        {
                            currentNode.Nodes.Add(tableNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the text, tooltip and tag after an edit. The text is assigned only when it
        /// differs from LongName.
        /// </summary>
        public static void UpdateNodeContent(TreeNode currentNode, TableModel tableModel)
        {
            if (currentNode != null)
            {
                if (!currentNode.Text.Equals(tableModel.LongName))
                {
                    currentNode.Text = tableModel.LongName;
                }

                // The tooltip holds Id, Name and Type on three lines, the same layout
                // CreateTableNode uses.
                currentNode.ToolTipText = tableModel.Id + Environment.NewLine +
                                          tableModel.Name + Environment.NewLine +
                                          tableModel.Type.ToString();

                currentNode.Tag = tableModel;
            }
        }

        #endregion

        #region Tree Functions

        /// <summary>
        /// Maps a node to its section's main node through GetTableType; an unmatched or null node
        /// maps to the Local node.
        /// </summary>
        public TreeNode GetTableTypeNode(TreeNode currentNode)
        {
            TableType tableType = GetTableType(currentNode);

            switch (tableType) 
            { 
                case TableType.HL7:
                    return HL7TableMainNode;

                case TableType.User:
                    return UserTableMainNode;

                case TableType.Local:
                     return LocalTableMainNode;

                case TableType.PreLoaded:
                    return PreLoadedTableMainNode;

                default:
                    return LocalTableMainNode;
            }
        }

        /// <summary>
        /// Checks only each main node and its direct children, in the order HL7, User, Local,
        /// PreLoaded. A null node or a deeper node falls through to Local.
        /// </summary>
        public TableType GetTableType(TreeNode currentNode)
        {
            if (currentNode != null)
            {
                if (currentNode == HL7TableMainNode || HL7TableMainNode.Nodes.Contains(currentNode))
                {
                    return TableType.HL7;
                }
                else if (currentNode == UserTableMainNode || UserTableMainNode.Nodes.Contains(currentNode))
                {
                    return TableType.User;
                }
                else if (currentNode == LocalTableMainNode || LocalTableMainNode.Nodes.Contains(currentNode))
                {
                    return TableType.Local;
                }
                else if (currentNode == PreLoadedTableMainNode || PreLoadedTableMainNode.Nodes.Contains(currentNode))
                {
                    return TableType.PreLoaded;
                }
            }

            return TableType.Local;
        }

        /// <summary>
        /// Searches the direct children of all four main nodes for a table whose Id matches after
        /// both are left-padded with zeros to four characters. For example, 7 matches 0007 and 007,
        /// while Ids of four or more characters compare unchanged. The first match in section order
        /// wins, and null is returned for an empty id or no match.
        /// </summary>
        public TreeNode GetTableNode(string id)
        {
            TreeNode tableNode = null;

            if (!string.IsNullOrEmpty(id))
            {
                List<TreeNode> nodes = new List<TreeNode>();
                nodes.AddRange(CollectionUtil.GetListFromEnumerator<TreeNode>(HL7TableMainNode.Nodes.GetEnumerator()));
                nodes.AddRange(CollectionUtil.GetListFromEnumerator<TreeNode>(UserTableMainNode.Nodes.GetEnumerator()));
                nodes.AddRange(CollectionUtil.GetListFromEnumerator<TreeNode>(LocalTableMainNode.Nodes.GetEnumerator()));
                nodes.AddRange(CollectionUtil.GetListFromEnumerator<TreeNode>(PreLoadedTableMainNode.Nodes.GetEnumerator()));

                tableNode = (from TreeNode t in nodes 
                            where t.Tag != null &&
                                  t.Tag is TableModel && 
                                  !string.IsNullOrEmpty((t.Tag as TableModel).Id) &&
                                  (t.Tag as TableModel).Id.PadLeft(4, '0').Equals(id.PadLeft(4, '0'))
                            select t).FirstOrDefault();
            }

            return tableNode;
        }

        /// <summary>
        /// Detaches a node from its parent; null nodes and nodes without a parent are left alone.
        /// </summary>
        public static void RemoveNodeFromParentNode(TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Parent != null)
            {
                currentNode.Parent.Nodes.Remove(currentNode);
            }
        }

        /// <summary>
        /// Places the new node by the model's Type, whereas GetTableType goes by position in the
        /// tree. An unrecognised type leaves the node detached but still returns it.
        /// </summary>
        public TreeNode AddNodeToList(TableModel tableModel)
        {
            TreeNode tableNode = null;

            if (tableModel != null)
            {
                tableNode = CreateTableNode(tableModel);

                if (tableNode != null)
                {
                    switch (tableModel.Type)
                    {
                        case TableType.HL7:
                            HL7TableMainNode.Nodes.Add(tableNode);
                            break;
                        case TableType.User:
                            UserTableMainNode.Nodes.Add(tableNode);
                            break;
                        case TableType.Local:
                            LocalTableMainNode.Nodes.Add(tableNode);
                            break;
                        case TableType.PreLoaded:
                            PreLoadedTableMainNode.Nodes.Add(tableNode);
                            break;
                        default:
                            break;
                    }
                }
            }

            return tableNode;
        }

        /// <summary>
        /// Builds a node labelled with LongName, with the Id, Name and Type tooltip and the model
        /// as its tag; returns null for a null model.
        /// </summary>
        private static TreeNode CreateTableNode(TableModel tableModel)
        {
            TreeNode tableNode = null;

            if (tableModel != null)
            {
                tableNode = new TreeNode(tableModel.LongName);

                tableNode.ToolTipText = tableModel.Id + Environment.NewLine +
                                        tableModel.Name + Environment.NewLine +
                                        tableModel.Type.ToString();

                tableNode.Tag = tableModel;
            }

            return tableNode;
        }
        #endregion

    }
}
