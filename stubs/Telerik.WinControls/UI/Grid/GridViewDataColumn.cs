// Stands in for Telerik WinControls (no registry serves it): a grid column bound to a field of the data items.
using System;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A column whose cells show the FieldName property of each data item (or the values set in unbound mode).
    /// </summary>
    public class GridViewDataColumn : GridViewColumn
    {
        private string _formatString = string.Empty;

        public GridViewDataColumn()
        {
        }

        public GridViewDataColumn(string fieldName)
            : base(fieldName)
        {
            FieldName = fieldName;
        }

        public GridViewDataColumn(string uniqueName, string fieldName)
            : base(uniqueName)
        {
            FieldName = fieldName;
        }

        /// <summary>The format of the shown value (a .NET format string such as "{0:d}" or "d").</summary>
        public string FormatString
        {
            get { return _formatString; }
            set { SetField(ref _formatString, value ?? string.Empty, "FormatString"); }
        }

        /// <summary>The value type of the cells.</summary>
        public Type DataType { get; set; }

        /// <summary>The position of the column in its template.</summary>
        public int ColumnIndex
        {
            get { return Index; }
        }

        internal override string BindingName
        {
            get { return FieldName; }
        }
    }

    /// <summary>
    /// A column of text cells edited with a text box.
    /// </summary>
    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn()
        {
        }

        public GridViewTextBoxColumn(string fieldName)
            : base(fieldName)
        {
        }

        public GridViewTextBoxColumn(string uniqueName, string fieldName)
            : base(uniqueName, fieldName)
        {
        }

        /// <summary>The longest text the editor accepts; 0 means no limit.</summary>
        public int MaxLength { get; set; }
    }

    /// <summary>
    /// A column of check boxes for bool values.
    /// </summary>
    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn()
        {
            DataType = typeof(bool);
        }

        public GridViewCheckBoxColumn(string fieldName)
            : base(fieldName)
        {
            DataType = typeof(bool);
        }

        /// <summary>Whether a click commits the new value at once.</summary>
        public bool EditMode { get; set; }

        public override Type GetDefaultEditorType()
        {
            return typeof(RadCheckBoxEditor);
        }

        protected internal override DataGridViewColumn CreateViewColumn()
        {
            return new DataGridViewCheckBoxColumn { ThreeState = false };
        }
    }

    /// <summary>
    /// A column of images (or image buttons).
    /// </summary>
    public class GridViewImageColumn : GridViewDataColumn
    {
        public GridViewImageColumn()
        {
        }

        public GridViewImageColumn(string fieldName)
            : base(fieldName)
        {
        }

        /// <summary>How the image is placed in the cell.</summary>
        public ImageLayout ImageLayout { get; set; }

        /// <summary>Where the image is placed in the cell.</summary>
        public System.Drawing.ContentAlignment ImageAlignment { get; set; } = System.Drawing.ContentAlignment.MiddleCenter;

        protected internal override DataGridViewColumn CreateViewColumn()
        {
            DataGridViewImageColumn column = new DataGridViewImageColumn();
            column.DefaultCellStyle.NullValue = null;
            column.ImageLayout = DataGridViewImageCellLayout.Normal;
            return column;
        }
    }

    /// <summary>
    /// What opens a hyperlink cell.
    /// </summary>
    public enum HyperlinkOpenAction
    {
        SingleClick,
        DoubleClick,
        OpenOnMouseClick = SingleClick
    }

    /// <summary>
    /// A column of links; a click (or double click) on one raises the grid's CellClick.
    /// </summary>
    public class GridViewHyperlinkColumn : GridViewDataColumn
    {
        public GridViewHyperlinkColumn()
        {
        }

        public GridViewHyperlinkColumn(string fieldName)
            : base(fieldName)
        {
        }

        /// <summary>What opens the link.</summary>
        public HyperlinkOpenAction HyperlinkOpenAction { get; set; }

        protected internal override DataGridViewColumn CreateViewColumn()
        {
            // Mono's column sets TrackVisitedState on its grid's rows (none before it is added): set on its cell template
            var column = new DataGridViewLinkColumn();
            ((DataGridViewLinkCell)column.CellTemplate).TrackVisitedState = false;
            return column;
        }
    }

    /// <summary>
    /// A column of dates edited with a date picker.
    /// </summary>
    public class GridViewDateTimeColumn : GridViewDataColumn
    {
        public GridViewDateTimeColumn()
        {
            DataType = typeof(DateTime);
        }

        public GridViewDateTimeColumn(string fieldName)
            : base(fieldName)
        {
            DataType = typeof(DateTime);
        }

        /// <summary>The picker format.</summary>
        public DateTimePickerFormat Format { get; set; } = DateTimePickerFormat.Short;

        /// <summary>The custom picker format.</summary>
        public string CustomFormat { get; set; }

        public override Type GetDefaultEditorType()
        {
            return typeof(RadDateTimeEditor);
        }
    }
}
