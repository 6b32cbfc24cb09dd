/*
 * Presentation model that splits a TableLibrary's entries into four BindingLists by TableType and
 * forwards every wired TableModel's DataChanged through its own DataChanged event. The constructor
 * fills the lists from the library, and the ListChanged handlers re-subscribe every current item
 * whenever a list changes, so models added later also report edits. AddTable, RemoveTable and
 * ChangeTableType move models between the lists. GetTableLibraryObjectFromModel writes the lists
 * back into the same TableLibrary. Lookups, search and id generation walk the lists in a fixed
 * order: HL7, User, Local, PreLoaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Table;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Editing state shared by a table editor view: four typed lists of TableModel, the library
    /// they were loaded from and the item currently being edited.
    /// </summary>
    public class TableEditorModel
    {
        /// <summary>
        /// One backing list per TableType. The property getters recreate a list if it is null, but
        /// the constructor and InstantiateTableLibraryTable write to these fields directly.
        /// </summary>
        private BindingList<TableModel> _hL7TableList;
        private BindingList<TableModel> _userTableList;
        private BindingList<TableModel> _localTableList;
        private BindingList<TableModel> _preLoadedTableList;

        /// <summary>
        /// Raised with the originating TableModel as sender, because TableModel_DataChanged passes
        /// its sender through unchanged.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged;

        public TableEditorModel(TableLibrary tableLibrary, LibraryDocument libraryDocument, bool editCustomTemplateEnabled, bool isReadOnly)
        {
            // IsReadOnly must be set before InstantiateTableLibraryTable runs, because its value
            // is passed into each TableModel built there. The lists must exist first too, because
            // items are added to the fields without going through the getters.
            IsReadOnly = isReadOnly;
            EditCustomTemplateEnabled = editCustomTemplateEnabled;
            _hL7TableList = new BindingList<TableModel>();
            _userTableList = new BindingList<TableModel>();
            _localTableList = new BindingList<TableModel>();
            _preLoadedTableList = new BindingList<TableModel>();
            this.InstantiateTableLibraryTable(tableLibrary, libraryDocument);
        }

        #region "Methods"

        private void TableModel_DataChanged(object sender, EventArgs e)
        {
            this.OnDataChanged(sender, e);
        }

        /// <summary>
        /// Runs on any change to the HL7 list, such as an add, remove or reset, and rewires every
        /// item. Removing the handler before adding it keeps exactly one subscription per model, so
        /// a model already in the list does not raise DataChanged twice for one edit.
        /// </summary>
        private void TableListHL7_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_hL7TableList != null)
            {
                foreach (TableModel m in _hL7TableList)
                {
                    m.DataChanged -= this.TableModel_DataChanged;
                    m.DataChanged += this.TableModel_DataChanged;
                }
            }
        }

        /// <summary>
        /// Same rewiring as the HL7 handler, applied to the User list.
        /// </summary>
        private void TableListUser_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_userTableList != null)
            {
                foreach (TableModel m in _userTableList)
                {
                    m.DataChanged -= this.TableModel_DataChanged;
                    m.DataChanged += this.TableModel_DataChanged;
                }
            }
        }

        /// <summary>
        /// Same rewiring as the HL7 handler, applied to the Local list.
        /// </summary>
        private void TableListLocal_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_localTableList != null)
            {
                foreach (TableModel m in _localTableList)
                {
                    m.DataChanged -= this.TableModel_DataChanged;
                    m.DataChanged += this.TableModel_DataChanged;
                }
            }
        }

        /// <summary>
        /// Same rewiring as the HL7 handler, applied to the PreLoaded list.
        /// </summary>
        private void TableListPreLoaded_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_preLoadedTableList != null)
            {
                foreach (TableModel m in _preLoadedTableList)
                {
                    m.DataChanged -= this.TableModel_DataChanged;
                    m.DataChanged += this.TableModel_DataChanged;
                }
            }
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// While true, the four list setters ignore assignments. The value is also handed to each
        /// TableModel when it is built from the library.
        /// </summary>
        public bool IsReadOnly
        {
            get;
            set;
        }

        public bool EditCustomTemplateEnabled
        {
            get;
            set;
        }

        public LibraryDocument LibraryDocument
        {
            get;
            set;
        }

        public TableLibrary TableLibrary
        {
            get;
            set;
        }

        public TableMetadata CurrentTableMetadata
        {
            get;
            set;
        }

        public TableEntry CurrentTableEntry
        {
            get;
            set;
        }

        /// <summary>
        /// The getter never returns null. The setter does nothing when read-only or when given the
        /// current instance; BindingList does not override Equals, so this is a reference
        /// comparison.
        /// </summary>
        public BindingList<TableModel> HL7Table
        {
            get
            {
                if (_hL7TableList == null)
                {
                    _hL7TableList = new BindingList<TableModel>();
                }
                return _hL7TableList;
            }
            set
            {
                if (!IsReadOnly && !value.Equals(_hL7TableList))
                {
                    _hL7TableList = value;
                    // Every model in the replacement list is wired. The list itself is then hooked
                    // so that models added to it later are wired by TableListHL7_ListChanged.
                    if (_hL7TableList != null)
                    {
                        foreach (TableModel m in _hL7TableList)
                        {
                            m.DataChanged -= this.TableModel_DataChanged;
                            m.DataChanged += this.TableModel_DataChanged;
                        }
                    }
                    _hL7TableList.ListChanged -= this.TableListHL7_ListChanged;
                    _hL7TableList.ListChanged += this.TableListHL7_ListChanged;
                }
            }
        }

        /// <summary>
        /// Behaves like HL7Table, but for the User list and its TableListUser_ListChanged handler.
        /// </summary>
        public BindingList<TableModel> UserTable
        {
            get
            {
                if (_userTableList == null)
                {
                    _userTableList = new BindingList<TableModel>();
                }
                return _userTableList;
            }
            set
            {
                if (!IsReadOnly && !value.Equals(_userTableList))
                {
                    _userTableList = value;
                    if (_userTableList != null)
                    {
                        foreach (TableModel m in _userTableList)
                        {
                            m.DataChanged -= this.TableModel_DataChanged;
                            m.DataChanged += this.TableModel_DataChanged;
                        }
                    }
                    _userTableList.ListChanged -= this.TableListUser_ListChanged;
                    _userTableList.ListChanged += this.TableListUser_ListChanged;
                }
            }
        }

        /// <summary>
        /// Behaves like HL7Table, but for the Local list and its TableListLocal_ListChanged
        /// handler.
        /// </summary>
        public BindingList<TableModel> LocalTable
        {
            get
            {
                if (_localTableList == null)
                {
                    _localTableList = new BindingList<TableModel>();
                }
                return _localTableList;
            }
            set
            {
                if (!IsReadOnly && !value.Equals(_localTableList))
                {
                    _localTableList = value;
                    if (_localTableList != null)
                    {
                        foreach (TableModel m in _localTableList)
                        {
                            m.DataChanged -= this.TableModel_DataChanged;
                            m.DataChanged += this.TableModel_DataChanged;
                        }
                    }
                    _localTableList.ListChanged -= this.TableListLocal_ListChanged;
                    _localTableList.ListChanged += this.TableListLocal_ListChanged;
                }
            }
        }

        /// <summary>
        /// Behaves like HL7Table, but for the PreLoaded list and its TableListPreLoaded_ListChanged
        /// handler.
        /// </summary>
        public BindingList<TableModel> PreLoadedTable
        {
            get
            {
                if (_preLoadedTableList == null)
                {
                    _preLoadedTableList = new BindingList<TableModel>();
                }
                return _preLoadedTableList;
            }
            set
            {
                if (!IsReadOnly && !value.Equals(_preLoadedTableList))
                {
                    _preLoadedTableList = value;

                    if (_preLoadedTableList != null)
                    {
                        foreach (TableModel m in _preLoadedTableList)
                        {
                            m.DataChanged -= this.TableModel_DataChanged;
                            m.DataChanged += this.TableModel_DataChanged;
                        }
                    }

                    _preLoadedTableList.ListChanged -= this.TableListPreLoaded_ListChanged;
                    _preLoadedTableList.ListChanged += this.TableListPreLoaded_ListChanged;
                }
            }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Rebuilds and returns the same TableLibrary instance, not a copy. It returns null without
        /// touching the lists if TableLibrary has been set to null after construction.
        /// </summary>
        public TableLibrary GetTableLibraryObjectFromModel()
        {
            if (TableLibrary != null)
            {
                // Clearing first means a table removed from every list also disappears from the
                // library's entries.
                TableLibrary.TableEntries.Clear();

                // Lists are written in the order HL7, User, Local, PreLoaded. A model is skipped
                // when TableLibrary.ContainsTable already reports its Id, so for a duplicated Id,
                // the model in the earlier list is kept.
                if (_hL7TableList != null)
                {
                    foreach (TableModel m in _hL7TableList)
                    {
                        if (!TableLibrary.ContainsTable(m.Id))
                        {
                            TableLibrary.TableEntries.Add(m.Id, m.GetTableMetadataObjectFromModel());
                        }
                    }
                }

                if (_userTableList != null)
                {
                    foreach (TableModel m in _userTableList)
                    {
                        if (!TableLibrary.ContainsTable(m.Id))
                        {
                            TableLibrary.TableEntries.Add(m.Id, m.GetTableMetadataObjectFromModel());
                        }
                    }
                }

                if (_localTableList != null)
                {
                    foreach (TableModel m in _localTableList)
                    {
                        if (!TableLibrary.ContainsTable(m.Id))
                        {
                            TableLibrary.TableEntries.Add(m.Id, m.GetTableMetadataObjectFromModel());
                        }
                    }
                }

                if (_preLoadedTableList != null)
                {
                    foreach (TableModel m in _preLoadedTableList)
                    {
                        if (!TableLibrary.ContainsTable(m.Id))
                        {
                            TableLibrary.TableEntries.Add(m.Id, m.GetTableMetadataObjectFromModel());
                        }
                    }
                }
            }
            return TableLibrary;
        }

        /// <summary>
        /// Converts only the HL7 list. ToDictionary throws ArgumentException if two models in the
        /// list share an Id.
        /// </summary>
        public Dictionary<string, TableMetadata> GetHL7TableObject()
        {
            Dictionary<string, TableMetadata> ret = new Dictionary<string, TableMetadata>();
            if (_hL7TableList != null)
            {
                ret = _hL7TableList.ToDictionary(p => p.Id, p => p.GetTableMetadataObjectFromModel());
            }
            return ret;
        }

        /// <summary>
        /// Same conversion as GetHL7TableObject, applied to the User list.
        /// </summary>
        public Dictionary<string, TableMetadata> GetUserTableObject()
        {
            Dictionary<string, TableMetadata> ret = new Dictionary<string, TableMetadata>();
            if (_userTableList != null)
            {
                ret = _userTableList.ToDictionary(p => p.Id, p => p.GetTableMetadataObjectFromModel());
            }
            return ret;
        }

        /// <summary>
        /// Same conversion as GetHL7TableObject, applied to the Local list.
        /// </summary>
        public Dictionary<string, TableMetadata> GetLocalTableObject()
        {
            Dictionary<string, TableMetadata> ret = new Dictionary<string, TableMetadata>();
            if (_localTableList != null)
            {
                ret = _localTableList.ToDictionary(p => p.Id, p => p.GetTableMetadataObjectFromModel());
            }
            return ret;
        }

        /// <summary>
        /// Same conversion as GetHL7TableObject, applied to the PreLoaded list.
        /// </summary>
        public Dictionary<string, TableMetadata> GetPreLoadedTableObject()
        {
            Dictionary<string, TableMetadata> ret = new Dictionary<string, TableMetadata>();
            if (_preLoadedTableList != null)
            {
                ret = _preLoadedTableList.ToDictionary(p => p.Id, p => p.GetTableMetadataObjectFromModel());
            }

            return ret;
        }

        /// <summary>
        /// Builds a new list on each call, so changing the result does not change the model. Going
        /// through the properties turns a null backing list into an empty one. The order HL7, User,
        /// Local, PreLoaded decides which model GetTableById finds first.
        /// </summary>
        public List<TableModel> GetAllTable()
        {
            List<TableModel> ret = new List<TableModel>();

            ret.AddRange(HL7Table);
            ret.AddRange(UserTable);
            ret.AddRange(LocalTable);
            ret.AddRange(PreLoadedTable);

            return ret;
        }

        /// <summary>
        /// Returns null for a null or empty id without scanning. Otherwise it returns the first
        /// model with that Id across all four lists.
        /// </summary>
        public TableModel GetTableById(string id)
        {
            TableModel ret = null;
            if (!String.IsNullOrEmpty(id))
            {
                ret = GetAllTable().FirstOrDefault(p => p.Id == id);
            }

            return ret;
        }

        /// <summary>
        /// Call this after changing table.Type. The table is removed from all four lists, and
        /// Remove on a list that lacks it simply returns false. It is then added to the list
        /// matching its current Type. A Type matching none of the cases leaves the table in no
        /// list.
        /// </summary>
        public void ChangeTableType(TableModel table)
        {
            if (table != null)
            {
                HL7Table.Remove(table);
                UserTable.Remove(table);
                LocalTable.Remove(table);
                PreLoadedTable.Remove(table);

                switch (table.Type)
                {
                    case TableType.HL7:
                        HL7Table.Add(table);
                        break;

                    case TableType.User:
                        UserTable.Add(table);
                        break;

                    case TableType.Local:
                        LocalTable.Add(table);
                        break;

                    case TableType.PreLoaded:
                        PreLoadedTable.Add(table);
                        break;
                }
            }
        }

        /// <summary>
        /// A null table is ignored. An Id already present in any list throws, so Ids stay unique
        /// across the four lists when tables are added this way.
        /// </summary>
        public void AddTable(TableModel table)
        {
            if (table != null)
            {
                if (GetTableById(table.Id) != null)
                {
                    throw new Exception("Table Id already exists in list");
                }

                switch (table.Type)
                {
                    case TableType.HL7:
                        HL7Table.Add(table);
                        break;

                    case TableType.User:
                        UserTable.Add(table);
                        break;

                    case TableType.Local:
                        LocalTable.Add(table);
                        break;

                    case TableType.PreLoaded:
                        PreLoadedTable.Add(table);
                        break;
                }
            }
        }

        /// <summary>
        /// The entry is removed from TableLibrary.TableEntries first, before any list is searched.
        /// Then only the first matching model, in the first list that contains one, is removed, and
        /// the method returns immediately.
        /// </summary>
        public void RemoveTable(string id)
        {
            if (!String.IsNullOrEmpty(id))
            {
                TableLibrary.TableEntries.Remove(id);

                if (HL7Table != null && HL7Table.Count > 0)
                {
                    IEnumerable<TableModel> results = HL7Table.Where(t => t.Id.Equals(id));
                    if (results.Count() > 0)
                    {
                        HL7Table.Remove(results.First());
                        return;
                    }
                }

                if (UserTable != null && UserTable.Count > 0)
                {
                    IEnumerable<TableModel> results = UserTable.Where(t => t.Id.Equals(id));
                    if (results.Count() > 0)
                    {
                        UserTable.Remove(results.First());
                        return;
                    }
                }

                if (LocalTable != null && LocalTable.Count > 0)
                {
                    IEnumerable<TableModel> results = LocalTable.Where(t => t.Id.Equals(id));
                    if (results.Count() > 0)
                    {
                        LocalTable.Remove(results.First());
                        return;
                    }
                }

                if (PreLoadedTable != null && PreLoadedTable.Count > 0)
                {
                    IEnumerable<TableModel> results = PreLoadedTable.Where(t => t.Id.Equals(id));
                    if (results.Count() > 0)
                    {
                        PreLoadedTable.Remove(results.First());
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Example with prefix "T": it starts at "T000"; if that Id is taken it tries "T001", then
        /// "T002", and so on until one is free. i.ToString("000") pads to three digits, so past 999
        /// the suffix grows to four digits, as in "T1000". GetAllTable never returns null, so only
        /// the Count check matters.
        /// </summary>
        public string GetNewTableId(string defaultPrefixId)
        {
            string id = defaultPrefixId + "000";

            List<TableModel> intialTableModelList = GetAllTable();
            if (intialTableModelList != null && intialTableModelList.Count > 0)
            {
                int i = 1;
                IEnumerable<TableModel> results = intialTableModelList.Where(t => t.Id == id);
                // Where is lazy, so Count() re-runs the filter against the current id on each
                // pass.
                while (results.Count() > 0)
                {
                    id = defaultPrefixId + i.ToString("000");
                    ++i;
                    results = intialTableModelList.Where(t => t.Id == id);
                }
            }

            return id;
        }

        /// <summary>
        /// search must not be null. The match is a case-insensitive substring test made by
        /// upper-casing both sides, so an empty search matches every table. Results are grouped by
        /// list in the order HL7, User, Local, PreLoaded.
        /// </summary>
        public List<SearchTableResult> SearchTables(string search)
        {
            List<SearchTableResult> ret = new List<SearchTableResult>();
            string upperSearch = search.ToUpper();

            ret.AddRange(this.SearchSpecificTable(upperSearch, HL7Table, TableType.HL7));
            ret.AddRange(this.SearchSpecificTable(upperSearch, UserTable, TableType.User));
            ret.AddRange(this.SearchSpecificTable(upperSearch, LocalTable, TableType.Local));
            ret.AddRange(this.SearchSpecificTable(upperSearch, PreLoadedTable, TableType.PreLoaded));

            return ret;
        }
        #endregion

        #region "Private Methods"

        /// <summary>
        /// Builds one TableModel per library entry and places it in the list for its Type. Entries
        /// whose Type matches none of the four cases are skipped.
        /// </summary>
        private void InstantiateTableLibraryTable(TableLibrary tableLibrary, LibraryDocument libraryDocument)
        {
            this.LibraryDocument = libraryDocument;
            this.TableLibrary = tableLibrary;

            if (TableLibrary != null)
            {
                foreach (KeyValuePair<string, TableMetadata> entry in TableLibrary.TableEntries)
                {
                    TableModel model = null;
                    switch (entry.Value.Type)
                    {
                        case TableType.HL7:
                            model = new TableModel(entry.Value, TableLibrary, IsReadOnly);
                            // Each model is subscribed here directly, because the ListChanged
                            // handlers are attached only after the loop.
                            model.DataChanged += this.TableModel_DataChanged;
                            _hL7TableList.Add(model);
                            break;

                        case TableType.User:
                            model = new TableModel(entry.Value, TableLibrary, IsReadOnly);
                            model.DataChanged += this.TableModel_DataChanged;
                            _userTableList.Add(model);
                            break;

                        case TableType.Local:
                            model = new TableModel(entry.Value, TableLibrary, IsReadOnly);
                            model.DataChanged += this.TableModel_DataChanged;
                            _localTableList.Add(model);
                            break;

                        case TableType.PreLoaded:
                            model = new TableModel(entry.Value, TableLibrary, IsReadOnly);
                            model.DataChanged += this.TableModel_DataChanged;
                            _preLoadedTableList.Add(model);
                            break;
                    }
                }
            }
            else
            {
                // With no library given, an empty one is created, so later calls such as
                // RemoveTable and GetTableLibraryObjectFromModel have a library to work on.
                TableLibrary = new TableLibrary();
            }

            // Hooked after the initial fill, so loading does not trigger a rewiring pass for each
            // added item.
            _hL7TableList.ListChanged += this.TableListHL7_ListChanged;
            _userTableList.ListChanged += this.TableListUser_ListChanged;
            _localTableList.ListChanged += this.TableListLocal_ListChanged;
            _preLoadedTableList.ListChanged += this.TableListPreLoaded_ListChanged;
        }

        /// <summary>
        /// A result carries only the model's LongName and the type passed in by the caller, not the
        /// table's Id.
        /// </summary>
        private List<SearchTableResult> SearchSpecificTable(string upperSearch, BindingList<TableModel> table, TableType type)
        {
            List<SearchTableResult> ret = new List<SearchTableResult>();

            foreach (TableModel m in table)
            {
                if (m.LongName.ToUpper().Contains(upperSearch))
                {
                    SearchTableResult result = new SearchTableResult();
                    result.Name = m.LongName;
                    result.Type = type;
                    ret.Add(result);
                }
            }
            return ret;
        }

        #endregion

        #region "Event Methods"

        /// <summary>
        /// The null check covers the case where nothing has subscribed to DataChanged.
        /// </summary>
        private void OnDataChanged(object sender, EventArgs e)
        {
            if (DataChanged != null)
                DataChanged(sender, e);
        }

        #endregion
    }
}
