using System;
using Telerik.WinControls.UI;

using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// A custom RadGridView header cell containing a (Delete All) button in the middle.
    /// This permits the deletion of all rows from the bound data source of the owning CxDataGridView.
    /// </summary>
    /// <remarks>
    /// !!! This cell can only be added to the "Select" column of a CxDataGridView. To do so, see the ColumnAdded event of the CxDataGridView. !!!
    /// </remarks>
    /// <see cref="CxDataGridView"/>
    internal class ImageGridHeaderCellElement : GridHeaderCellElement
    {
        private RadImageButtonElement _button;

        /// <summary>
        /// Creates a new default instance of the GridHeaderCellElement using the specified column and row.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="row">The row.</param>
        public ImageGridHeaderCellElement(GridViewColumn column, GridRowElement row)
            : base(column, row)
        {
        }

        private void button_Click(object sender, EventArgs e)
        {
            try
            {
                if (GridControl is CxGridView cxGrid)
                {
                    cxGrid.OnDeleteAll_Clicked();
                }
            }
            catch { }
        }

        protected override Type ThemeEffectiveType
        {
            get { return typeof(GridHeaderCellElement); }
        }

        public override void Initialize(GridViewColumn column, GridRowElement row)
        {
            base.Initialize(column, row);
            column.AllowSort = false;
        }

        public override void SetContent()
        {
            //Ignore.
        }

        protected override void DisposeManagedResources()
        {
            if (_button != null)
            {
                _button.Click -= button_Click;
                _button.Dispose();
            }

            base.DisposeManagedResources();
        }

        protected override void CreateChildElements()
        {
            base.CreateChildElements();

            _button = new RadImageButtonElement
            {
                Image = ResourceBranding.DataGridCell_Delete,
                ShowBorder = false
            };

            _button.Click += button_Click;

            Children.Add(_button);
        }

        public override bool IsCompatible(GridViewColumn data, object context)
        {
            return context is GridTableHeaderRowElement && data.Name == "Select" && base.IsCompatible(data, context);
        }
    }
}
