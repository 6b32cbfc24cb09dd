// Stands in for Telerik WinControls (no registry serves it): the data side of RadGridView: columns, rows, binding, and the filtered, sorted, grouped view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Holds the columns, rows, descriptors and settings of a grid, binds to a data source and works out
    /// which rows show in which order. The owning RadGridView shows the result.
    /// </summary>
    public class GridViewTemplate : ISupportInitialize
    {
        #region Fields

        private readonly GridViewColumnCollection _columns;
        private readonly GridViewRowCollection _rows;
        private readonly SortDescriptorCollection _sortDescriptors = new SortDescriptorCollection();
        private readonly GroupDescriptorCollection _groupDescriptors = new GroupDescriptorCollection();
        private readonly FilterDescriptorCollection _filterDescriptors = new FilterDescriptorCollection();
        private readonly List<GridViewSummaryRowItem> _summaryRowsTop = new List<GridViewSummaryRowItem>();
        private readonly GridViewSynchronizationService _synchronizationService;
        private readonly GridViewInfo _masterViewInfo;
        private List<GridViewRowInfo> _viewRows = new List<GridViewRowInfo>();
        private Dictionary<GridViewRowInfo, int> _viewIndex = new Dictionary<GridViewRowInfo, int>();
        private object _dataSource;
        private string _dataMember = string.Empty;
        private IList _boundList;
        private int _columnNotificationSuspendCount;
        private int _initCount;
        private bool _bindingSuspended;

        #endregion

        #region Constructor

        public GridViewTemplate()
        {
            _columns = new GridViewColumnCollection(this);
            _rows = new GridViewRowCollection(this);
            _masterViewInfo = new GridViewInfo(this);
            _synchronizationService = new GridViewSynchronizationService(this);
            _sortDescriptors.CollectionChanged += Descriptors_CollectionChanged;
            _groupDescriptors.CollectionChanged += Descriptors_CollectionChanged;
            _filterDescriptors.CollectionChanged += Descriptors_CollectionChanged;

            AllowAddNewRow = true;
            AllowDeleteRow = true;
            AllowEditRow = true;
            AllowColumnReorder = true;
            AllowColumnResize = true;
            AllowRowResize = true;
            AllowColumnChooser = true;
            AllowCellContextMenu = true;
            AllowColumnHeaderContextMenu = true;
            AllowDragToGroup = true;
            AutoGenerateColumns = true;
            EnableSorting = true;
            EnableGrouping = true;
            ShowColumnHeaders = true;
            ShowRowHeaderColumn = true;
        }

        #endregion

        #region Properties

        /// <summary>The grid that shows the template.</summary>
        public RadGridView Owner { get; internal set; }

        public GridViewColumnCollection Columns
        {
            get { return _columns; }
        }

        public GridViewRowCollection Rows
        {
            get { return _rows; }
        }

        public SortDescriptorCollection SortDescriptors
        {
            get { return _sortDescriptors; }
        }

        public GroupDescriptorCollection GroupDescriptors
        {
            get { return _groupDescriptors; }
        }

        public FilterDescriptorCollection FilterDescriptors
        {
            get { return _filterDescriptors; }
        }

        public List<GridViewSummaryRowItem> SummaryRowsTop
        {
            get { return _summaryRowsTop; }
        }

        /// <summary>Delivers template events to the registered listeners.</summary>
        public GridViewSynchronizationService SynchronizationService
        {
            get { return _synchronizationService; }
        }

        /// <summary>The view of the template's rows.</summary>
        public GridViewInfo MasterViewInfo
        {
            get { return _masterViewInfo; }
        }

        /// <summary>The rows shown, in order (group header rows included).</summary>
        internal IList<GridViewRowInfo> ViewRows
        {
            get { return _viewRows; }
        }

        /// <summary>The data rows shown, in order.</summary>
        public GridViewChildRowCollection ChildRows
        {
            // ChildRows here is a flat list of the shown data rows, with group header rows left
            // out even when the view is grouped. In Telerik, a grouped template's ChildRows holds
            // the top-level group rows instead, and each group row's ChildRows holds that group's
            // rows.
            get { return new GridViewChildRowCollection(_viewRows.Where(entry => entry.IsDataRow).ToList()); }
        }

        /// <summary>The groups of the view (empty when not grouped).</summary>
        public List<DataGroup> Groups { get; private set; } = new List<DataGroup>();

        /// <summary>The data the rows show (a list, a DataTable, a DataSet with DataMember, a BindingSource).</summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Bind();
            }
        }

        public string DataMember
        {
            get { return _dataMember; }
            set
            {
                _dataMember = value ?? string.Empty;
                Bind();
            }
        }

        public bool AllowAddNewRow { get; set; }
        public bool AllowDeleteRow { get; set; }
        public bool AllowEditRow { get; set; }
        public bool AllowColumnReorder { get; set; }
        public bool AllowColumnResize { get; set; }
        public bool AllowRowResize { get; set; }
        public bool AllowRowReorder { get; set; }
        public bool AllowColumnChooser { get; set; }
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool AutoGenerateColumns { get; set; }
        public bool EnableSorting { get; set; }
        public bool EnableCustomSorting { get; set; }
        public bool EnableGrouping { get; set; }
        public bool EnableFiltering { get; set; }
        public bool ShowFilteringRow { get; set; }
        public bool ShowHeaderCellButtons { get; set; }
        public bool ShowColumnHeaders { get; set; }
        public bool ShowRowHeaderColumn { get; set; }
        public bool ShowParentGroupSummaries { get; set; }
        public bool MultiSelect { get; set; }
        public bool ReadOnly { get; set; }
        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode { get; set; }
        public string Caption { get; set; }

        #endregion

        #region Initialisation

        public void BeginInit()
        {
            _initCount++;
        }

        public void EndInit()
        {
            if (_initCount > 0 && --_initCount == 0)
            {
                Refresh();
            }
        }

        #endregion

        #region Column notifications

        internal void SuspendColumnNotifications()
        {
            _columnNotificationSuspendCount++;
        }

        internal void ResumeColumnNotifications()
        {
            if (_columnNotificationSuspendCount > 0 && --_columnNotificationSuspendCount == 0)
            {
                OnColumnsChanged();
            }
        }

        internal void OnColumnsChanged()
        {
            if (_columnNotificationSuspendCount == 0 && Owner != null)
            {
                Owner.OnTemplateColumnsChanged();
            }
        }

        internal void OnColumnPropertyChanged(GridViewColumn column, RadPropertyChangedEventArgs e)
        {
            if (Owner != null)
            {
                Owner.OnTemplateColumnPropertyChanged(column);
            }
            _synchronizationService.DispatchPropertyChanged(column, e);
        }

        #endregion

        #region Rows

        internal void OnRowsChanged(NotifyCollectionChangedAction action, IList rows)
        {
            RebuildView();
            _rows.RaiseCollectionChanged(action, rows);
            if (Owner != null)
            {
                Owner.OnTemplateRowsChanged(new GridViewCollectionChangedEventArgs(this, action, rows));
            }
        }

        /// <summary>Makes the row for Rows.Add(values): a new item of a bound list, or an unbound row.</summary>
        internal GridViewRowInfo CreateRowForValues(object[] values)
        {
            IBindingList bindingList = _boundList as IBindingList;
            if (bindingList != null && bindingList.AllowNew)
            {
                object item = bindingList.AddNew();
                GridViewRowInfo boundRow = _rows.FirstOrDefault(entry => entry.DataBoundItem == item);
                if (boundRow == null)
                {
                    boundRow = new GridViewDataRowInfo(_masterViewInfo) { DataBoundItem = item };
                }
                SetRowValues(boundRow, values);
                ICancelAddNew cancelAddNew = bindingList as ICancelAddNew;
                if (cancelAddNew != null)
                {
                    cancelAddNew.EndNew(bindingList.IndexOf(item));
                }
                return boundRow;
            }
            GridViewDataRowInfo row = new GridViewDataRowInfo(_masterViewInfo);
            SetRowValues(row, values);
            return row;
        }

        private void SetRowValues(GridViewRowInfo row, object[] values)
        {
            for (int i = 0; values != null && i < values.Length && i < _columns.Count; i++)
            {
                row.SetValue(_columns[i], values[i]);
            }
        }

        /// <summary>Removes the data item of a removed bound row from its list.</summary>
        internal void RemoveBoundItem(GridViewRowInfo row)
        {
            if (row.DataBoundItem == null || _boundList == null || _boundList.IsReadOnly || _boundList.IsFixedSize)
            {
                return;
            }
            _bindingSuspended = true;
            try
            {
                DataRowViewRemove(row.DataBoundItem);
            }
            finally
            {
                _bindingSuspended = false;
            }
        }

        private void DataRowViewRemove(object item)
        {
            System.Data.DataRowView rowView = item as System.Data.DataRowView;
            if (rowView != null)
            {
                rowView.Delete();
            }
            else if (_boundList.Contains(item))
            {
                _boundList.Remove(item);
            }
        }

        #endregion

        #region Binding

        private void Bind()
        {
            IBindingList oldBindingList = _boundList as IBindingList;
            if (oldBindingList != null)
            {
                oldBindingList.ListChanged -= BoundList_ListChanged;
            }
            _boundList = null;
            if (_dataSource != null)
            {
                _boundList = ListBindingHelper.GetList(_dataSource, _dataMember) as IList;
                if (_boundList == null && _dataSource is IEnumerable && !(_dataSource is string))
                {
                    _boundList = ((IEnumerable)_dataSource).Cast<object>().ToList();
                }
            }
            IBindingList bindingList = _boundList as IBindingList;
            if (bindingList != null)
            {
                bindingList.ListChanged += BoundList_ListChanged;
            }
            if (_boundList != null && AutoGenerateColumns && _columns.Count == 0)
            {
                GenerateColumns();
            }
            LoadRows();
            if (Owner != null)
            {
                Owner.OnTemplateDataBound(ListChangedType.Reset);
            }
        }

        private void GenerateColumns()
        {
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(_dataSource, _dataMember));
            SuspendColumnNotifications();
            try
            {
                foreach (PropertyDescriptor property in properties)
                {
                    if (!property.IsBrowsable)
                    {
                        continue;
                    }
                    Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    GridViewDataColumn column = type == typeof(bool)
                        ? (GridViewDataColumn)new GridViewCheckBoxColumn(property.Name)
                        : type == typeof(DateTime)
                            ? new GridViewDateTimeColumn(property.Name)
                            : new GridViewTextBoxColumn(property.Name);
                    column.Name = property.Name;
                    column.HeaderText = property.DisplayName;
                    column.DataType = property.PropertyType;
                    column.ReadOnly = property.IsReadOnly;
                    _columns.Add(column);
                }
            }
            finally
            {
                ResumeColumnNotifications();
            }
        }

        private void LoadRows()
        {
            if (_boundList == null)
            {
                if (_dataSource == null && _rows.Any(entry => entry.DataBoundItem != null))
                {
                    _rows.Reset(new GridViewRowInfo[0]);
                }
                OnRowsChanged(NotifyCollectionChangedAction.Reset, null);
                return;
            }
            Dictionary<object, GridViewRowInfo> existing = new Dictionary<object, GridViewRowInfo>();
            foreach (GridViewRowInfo row in _rows)
            {
                if (row.DataBoundItem != null && !existing.ContainsKey(row.DataBoundItem))
                {
                    existing[row.DataBoundItem] = row;
                }
            }
            List<GridViewRowInfo> rows = new List<GridViewRowInfo>(_boundList.Count);
            foreach (object item in _boundList)
            {
                if (item == null)
                {
                    continue;
                }
                GridViewRowInfo row;
                if (!existing.TryGetValue(item, out row))
                {
                    row = new GridViewDataRowInfo(_masterViewInfo) { DataBoundItem = item };
                }
                rows.Add(row);
            }
            _rows.Reset(rows);
            OnRowsChanged(NotifyCollectionChangedAction.Reset, null);
        }

        private void BoundList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_bindingSuspended)
            {
                LoadRowsQuietly();
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (e.NewIndex >= 0 && e.NewIndex < _rows.Count && Owner != null)
                {
                    Owner.InvalidateRowInfo(_rows[e.NewIndex]);
                }
                if (_sortDescriptors.Count > 0 || _filterDescriptors.Count > 0 || _groupDescriptors.Count > 0)
                {
                    RebuildView();
                    if (Owner != null)
                    {
                        Owner.RefreshView();
                    }
                }
                return;
            }
            if (e.ListChangedType == ListChangedType.PropertyDescriptorAdded ||
                e.ListChangedType == ListChangedType.PropertyDescriptorChanged ||
                e.ListChangedType == ListChangedType.PropertyDescriptorDeleted)
            {
                return;
            }
            GridViewRowInfo added = null;
            if (e.ListChangedType == ListChangedType.ItemAdded && e.NewIndex >= 0 && e.NewIndex < _boundList.Count)
            {
                // An item added to the list adds its row (Rows raises Add, not Reset).
                LoadRowsQuietly();
                added = _rows.First(entry => entry.DataBoundItem == _boundList[e.NewIndex]);
                OnRowsChanged(NotifyCollectionChangedAction.Add, new[] { added });
            }
            else
            {
                LoadRows();
            }
            if (Owner != null)
            {
                Owner.OnTemplateDataBound(e.ListChangedType, added);
            }
        }

        private void LoadRowsQuietly()
        {
            List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
            foreach (object item in _boundList)
            {
                GridViewRowInfo row = _rows.FirstOrDefault(entry => entry.DataBoundItem == item) ?? new GridViewDataRowInfo(_masterViewInfo) { DataBoundItem = item };
                rows.Add(row);
            }
            _rows.Reset(rows);
        }

        #endregion

        #region View

        private void Descriptors_CollectionChanged(object sender, EventArgs e)
        {
            RebuildView();
            if (Owner != null)
            {
                Owner.OnTemplateDescriptorsChanged(sender);
            }
        }

        /// <summary>Works out the rows shown again and has the grid show them.</summary>
        public void Refresh()
        {
            RebuildView();
            if (Owner != null)
            {
                Owner.OnTemplateColumnsChanged();
            }
        }

        /// <summary>Shows the columns again.</summary>
        public void Refresh(params GridViewColumn[] columns)
        {
            Refresh();
        }

        /// <summary>Reads the value of a row for a property name (column name or field name).</summary>
        internal object GetRowValue(GridViewRowInfo row, string propertyName)
        {
            int index = _columns.IndexOf(propertyName);
            if (index >= 0)
            {
                return row.GetValue(_columns[index]);
            }
            GridViewColumn column = _columns.OfType<GridViewDataColumn>().FirstOrDefault(entry => entry.FieldName == propertyName);
            if (column != null)
            {
                return row.GetValue(column);
            }
            if (row.DataBoundItem != null)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(row.DataBoundItem).Find(propertyName, true);
                if (property != null)
                {
                    return property.GetValue(row.DataBoundItem);
                }
            }
            return null;
        }

        /// <summary>Filters, sorts and groups the rows into the list the grid shows.</summary>
        internal void RebuildView()
        {
            List<GridViewRowInfo> rows = new List<GridViewRowInfo>();
            foreach (GridViewRowInfo row in _rows)
            {
                if (!row.IsVisibleByCode)
                {
                    continue;
                }
                GridViewRowInfo current = row;
                if (_filterDescriptors.Count > 0 && !_filterDescriptors.Matches(name => GetRowValue(current, name)))
                {
                    continue;
                }
                rows.Add(row);
            }

            List<SortDescriptor> sorts = new List<SortDescriptor>();
            bool grouped = EnableGrouping && _groupDescriptors.Count > 0;
            if (grouped)
            {
                foreach (GroupDescriptor group in _groupDescriptors)
                {
                    sorts.AddRange(group.GroupNames);
                }
            }
            if (EnableSorting || EnableCustomSorting)
            {
                sorts.AddRange(_sortDescriptors);
            }
            if (sorts.Count > 0)
            {
                List<KeyValuePair<int, GridViewRowInfo>> indexed = rows.Select((row, index) => new KeyValuePair<int, GridViewRowInfo>(index, row)).ToList();
                indexed.Sort((left, right) =>
                {
                    int result = CompareRows(left.Value, right.Value, sorts);
                    return result != 0 ? result : left.Key.CompareTo(right.Key);
                });
                rows = indexed.Select(entry => entry.Value).ToList();
            }

            Groups = new List<DataGroup>();
            if (grouped)
            {
                rows = InsertGroupRows(rows);
            }
            for (int i = _summaryRowsTop.Count - 1; i >= 0; i--)
            {
                rows.Insert(0, new GridViewSummaryRowInfo(_masterViewInfo) { SummaryRowItem = _summaryRowsTop[i] });
            }
            _viewRows = rows;
            _viewIndex = new Dictionary<GridViewRowInfo, int>(rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                _viewIndex[rows[i]] = i;
            }
        }

        /// <summary>The position of a row among the rows shown (-1 when hidden).</summary>
        internal int GetViewIndex(GridViewRowInfo row)
        {
            int index;
            return row != null && _viewIndex.TryGetValue(row, out index) ? index : -1;
        }

        private int CompareRows(GridViewRowInfo left, GridViewRowInfo right, List<SortDescriptor> sorts)
        {
            if (EnableCustomSorting && Owner != null)
            {
                GridViewCustomSortingEventArgs args = new GridViewCustomSortingEventArgs(this, left, right);
                Owner.RaiseCustomSorting(args);
                if (args.Handled)
                {
                    return args.SortResult;
                }
            }
            foreach (SortDescriptor sort in sorts)
            {
                int result = CompareValues(GetRowValue(left, sort.PropertyName), GetRowValue(right, sort.PropertyName));
                if (result != 0)
                {
                    return sort.Direction == ListSortDirection.Ascending ? result : -result;
                }
            }
            return 0;
        }

        internal static int CompareValues(object left, object right)
        {
            if (left == DBNull.Value)
            {
                left = null;
            }
            if (right == DBNull.Value)
            {
                right = null;
            }
            if (left == null || right == null)
            {
                return left == null ? (right == null ? 0 : -1) : 1;
            }
            if (left.GetType() == right.GetType() && left is IComparable)
            {
                return ((IComparable)left).CompareTo(right);
            }
            return string.Compare(Convert.ToString(left, CultureInfo.CurrentCulture), Convert.ToString(right, CultureInfo.CurrentCulture), StringComparison.CurrentCulture);
        }

        private List<GridViewRowInfo> InsertGroupRows(List<GridViewRowInfo> rows)
        {
            // Only the first group descriptor forms group header rows in this stub, so grouping
            // stays one level deep, although the keys of every group descriptor still set the sort
            // order. Telerik nests a further level of groups for each added group descriptor.
            GroupDescriptor descriptor = _groupDescriptors[0];
            List<GridViewRowInfo> result = new List<GridViewRowInfo>();
            DataGroup group = null;
            object[] groupKey = null;
            foreach (GridViewRowInfo row in rows)
            {
                object[] key = descriptor.GroupNames.Select(entry => GetRowValue(row, entry.PropertyName)).ToArray();
                if (group == null || !key.SequenceEqual(groupKey))
                {
                    GridViewGroupRowInfo groupRow = new GridViewGroupRowInfo(_masterViewInfo);
                    group = new DataGroup(descriptor, key, groupRow);
                    groupRow.Group = group;
                    groupKey = key;
                    Groups.Add(group);
                    result.Add(groupRow);
                }
                group.Add(row);
                result.Add(row);
            }
            foreach (DataGroup entry in Groups)
            {
                entry.GroupRow.HeaderText = Owner != null ? Owner.EvaluateGroupHeader(entry) : entry.Header;
            }
            return result;
        }

        #endregion
    }

    /// <summary>
    /// The template of the top level of a grid.
    /// </summary>
    public class MasterGridViewTemplate : GridViewTemplate
    {
    }

    /// <summary>
    /// How the columns share the grid's width.
    /// </summary>
    public enum GridViewAutoSizeColumnsMode
    {
        None,
        Fill
    }
}
