using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Preview of the result of a query in the query builder: one grid per table of the data set, in tabs.
    /// </summary>
    public class DataSetControl : BaseControl, IDataSetControlView
    {
        #region Member Variables
        private readonly DataSetControlPresenter _presenter;
        private CxDataSet _dataSet;
        private System.Windows.Forms.TabControl tabTables;
        #endregion

        #region Events

        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        #endregion

        #region Constructor

        public DataSetControl(DataSetControlPresenter presenter)
        {
            _presenter = presenter;
            tabTables = new System.Windows.Forms.TabControl { Dock = DockStyle.Fill, Name = "tabTables" };
            Controls.Add(tabTables);
            Name = "DataSetControl";
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the data set shown.
        /// </summary>
        public CxDataSet DataSet
        {
            get
            {
                return _dataSet;
            }
            set
            {
                _dataSet = value;
                UpdateTables();
            }
        }

        #endregion

        #region Methods

        private void UpdateTables()
        {
            foreach (System.Windows.Forms.TabPage page in tabTables.TabPages.Cast<System.Windows.Forms.TabPage>().ToList())
            {
                foreach (CxGridView grid in page.Controls.OfType<CxGridView>())
                {
                    grid.Actions_Needed -= Grid_Actions_Needed;
                }
                page.Dispose();
            }
            tabTables.TabPages.Clear();

            if (_dataSet == null || !_dataSet.ContainsTable)
            {
                return;
            }

            foreach (CxDataTable table in _dataSet.Tables)
            {
                DataTable dataTable = new DataTable(table.Name);
                foreach (CxDataColumn column in table.Columns.OrderBy(c => c.ColumnIndex))
                {
                    dataTable.Columns.Add(column.ColumnName, typeof(string));
                }
                foreach (CxDataRow row in table.Rows)
                {
                    DataRow dataRow = dataTable.NewRow();
                    foreach (CxDataColumn column in table.Columns)
                    {
                        CxDataEntry entry = row.GetDataEntry(column.ColumnIndex);
                        dataRow[column.ColumnName] = entry != null ? (object)entry.Value : DBNull.Value;
                    }
                    dataTable.Rows.Add(dataRow);
                }

                CxGridView grid = new CxGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = dataTable, Name = "grd" + table.TableIndex };
                grid.Actions_Needed += Grid_Actions_Needed;
                System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(string.IsNullOrEmpty(table.Name) ? "Table " + (table.TableIndex + 1) : table.Name);
                page.Controls.Add(grid);
                tabTables.TabPages.Add(page);
            }
        }

        #endregion

        #region Event Handlers

        private void Grid_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            Actions_Needed?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
