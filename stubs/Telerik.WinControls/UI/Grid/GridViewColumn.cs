// Stands in for Telerik WinControls (no registry serves it): a column of RadGridView, shown as a DataGridView column.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column of a grid template: its name, header, width limits and what the user may do with it.
    /// The owning grid shows it as a DataGridView column and follows its changes.
    /// </summary>
    public abstract class GridViewColumn : INotifyPropertyChanged
    {
        #region Fields

        public static RadProperty IsVisibleProperty = RadProperty.Register("IsVisible", typeof(bool), typeof(GridViewColumn), true);
        public static RadProperty WidthProperty = RadProperty.Register("Width", typeof(int), typeof(GridViewColumn), 100);

        private string _name = string.Empty;
        private string _fieldName = string.Empty;
        private string _headerText;
        private int _width = 100;
        private int _minWidth = 20;
        private int _maxWidth;
        private bool _isVisible = true;
        private bool _readOnly;
        private ContentAlignment _headerTextAlignment = ContentAlignment.MiddleCenter;
        private ContentAlignment _textAlignment = ContentAlignment.MiddleLeft;

        #endregion

        #region Constructor

        protected GridViewColumn()
        {
            AllowSort = true;
            AllowResize = true;
            AllowFiltering = true;
            AllowGroup = true;
            AllowHide = true;
            AllowReorder = true;
            VisibleInColumnChooser = true;
        }

        protected GridViewColumn(string name)
            : this()
        {
            _name = name ?? string.Empty;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>The unique name of the column in its template.</summary>
        public string Name
        {
            get { return _name; }
            set { SetField(ref _name, value ?? string.Empty, "Name"); }
        }

        /// <summary>The data item property the column shows.</summary>
        public string FieldName
        {
            get { return _fieldName; }
            set { SetField(ref _fieldName, value ?? string.Empty, "FieldName"); }
        }

        /// <summary>The header text (the name when not set).</summary>
        public string HeaderText
        {
            get { return _headerText ?? _name; }
            set { SetField(ref _headerText, value, "HeaderText"); }
        }

        /// <summary>The width in pixels.</summary>
        public int Width
        {
            get { return _width; }
            set
            {
                int width = Math.Max(value, _minWidth);
                if (_maxWidth > 0)
                {
                    width = Math.Min(width, _maxWidth);
                }
                SetField(ref _width, width, "Width");
            }
        }

        public int MinWidth
        {
            get { return _minWidth; }
            set
            {
                SetField(ref _minWidth, Math.Max(0, value), "MinWidth");
                if (_width < _minWidth)
                {
                    Width = _minWidth;
                }
            }
        }

        /// <summary>The largest width; 0 means no limit.</summary>
        public int MaxWidth
        {
            get { return _maxWidth; }
            set
            {
                SetField(ref _maxWidth, Math.Max(0, value), "MaxWidth");
                if (_maxWidth > 0 && _width > _maxWidth)
                {
                    Width = _maxWidth;
                }
            }
        }

        /// <summary>Whether the column shows.</summary>
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible != value)
                {
                    bool old = _isVisible;
                    _isVisible = value;
                    OnPropertyChanged("IsVisible");
                    if (OwnerTemplate != null)
                    {
                        OwnerTemplate.OnColumnPropertyChanged(this, new RadPropertyChangedEventArgs(IsVisibleProperty, old, value));
                    }
                }
            }
        }

        /// <summary>Whether the cells of the column can be edited.</summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            set { SetField(ref _readOnly, value, "ReadOnly"); }
        }

        public ContentAlignment HeaderTextAlignment
        {
            get { return _headerTextAlignment; }
            set { SetField(ref _headerTextAlignment, value, "HeaderTextAlignment"); }
        }

        public ContentAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { SetField(ref _textAlignment, value, "TextAlignment"); }
        }

        public bool AllowSort { get; set; }
        public bool AllowResize { get; set; }
        public bool AllowFiltering { get; set; }
        public bool AllowGroup { get; set; }
        public bool AllowHide { get; set; }
        public bool AllowReorder { get; set; }
        public bool VisibleInColumnChooser { get; set; }
        public bool AutoEllipsis { get; set; } = true;
        public bool DisableHTMLRendering { get; set; } = true;
        public bool WrapText { get; set; }
        public int RowSpan { get; set; }
        public bool StretchVertically { get; set; } = true;
        public object Tag { get; set; }

        /// <summary>The template that holds the column.</summary>
        public GridViewTemplate OwnerTemplate { get; internal set; }

        /// <summary>The position of the column in its template.</summary>
        public int Index
        {
            get { return OwnerTemplate != null ? OwnerTemplate.Columns.IndexOf(this as GridViewDataColumn) : -1; }
        }

        /// <summary>Whether the current cell of the grid is in this column.</summary>
        public bool IsCurrent
        {
            get
            {
                RadGridView grid = OwnerTemplate != null ? OwnerTemplate.Owner : null;
                return grid != null && grid.CurrentColumn == this;
            }
            set
            {
                RadGridView grid = OwnerTemplate != null ? OwnerTemplate.Owner : null;
                if (grid != null && value)
                {
                    grid.CurrentColumn = this;
                }
            }
        }

        /// <summary>Whether a group descriptor groups by this column.</summary>
        public bool IsGrouped
        {
            get
            {
                if (OwnerTemplate == null)
                {
                    return false;
                }
                foreach (GroupDescriptor descriptor in OwnerTemplate.GroupDescriptors)
                {
                    if (descriptor.GroupNames.Contains(Name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>The sort order the template's sort descriptors give the column.</summary>
        public RadSortOrder SortOrder
        {
            get
            {
                if (OwnerTemplate != null)
                {
                    foreach (SortDescriptor descriptor in OwnerTemplate.SortDescriptors)
                    {
                        if (descriptor.PropertyName == Name)
                        {
                            return descriptor.Direction == ListSortDirection.Ascending ? RadSortOrder.Ascending : RadSortOrder.Descending;
                        }
                    }
                }
                return RadSortOrder.None;
            }
            set
            {
                if (OwnerTemplate == null)
                {
                    return;
                }
                OwnerTemplate.SortDescriptors.Remove(Name);
                if (value != RadSortOrder.None)
                {
                    OwnerTemplate.SortDescriptors.Add(Name, value == RadSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The cell element type the column shows in a row; header rows get GridHeaderCellElement.
        /// Subclasses answer with their own header cells.
        /// </summary>
        public virtual Type GetCellType(GridViewRowInfo row)
        {
            if (row is GridViewTableHeaderRowInfo)
            {
                return typeof(GridHeaderCellElement);
            }
            return typeof(GridDataCellElement);
        }

        /// <summary>The editor type used when the user edits a cell of the column.</summary>
        public virtual Type GetDefaultEditorType()
        {
            return typeof(RadTextBoxEditor);
        }

        /// <summary>Makes the DataGridView column that shows this column.</summary>
        protected internal virtual DataGridViewColumn CreateViewColumn()
        {
            return new DataGridViewTextBoxColumn();
        }

        /// <summary>The property name data binding reads the cell values from.</summary>
        internal virtual string BindingName
        {
            get { return _name; }
        }

        protected void SetField<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                field = value;
                OnPropertyChanged(propertyName);
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }

    /// <summary>
    /// The sort order of a column.
    /// </summary>
    public enum RadSortOrder
    {
        None,
        Ascending,
        Descending
    }
}
