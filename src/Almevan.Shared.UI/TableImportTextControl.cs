/*
 * Lets the user paste tab-separated text from the clipboard and preview it in a grid, with a
 * checkbox to drop the first row. A second grid shows a configuration DataTable supplied from
 * outside. The pasted text is kept in InputText. It is parsed again into a new DataTable whenever
 * the paste button is clicked or the checkbox changes, so the preview follows the current text and
 * header choice.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public partial class TableImportTextControl : BaseControl, ITableImportTextControlView
    {
        private readonly TableImportTextControlPresenter _presenter;

        public TableImportTextControl(TableImportTextControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        public TableModel Table { get; set; }

        /// <summary>
        /// Setting this from code raises CheckedChanged when the value differs, which parses the
        /// preview again.
        /// </summary>
        public bool SkipHeaderRow
        {
            get
            {
                return chkContainsHeader.Checked;
            }
            set
            {
                chkContainsHeader.Checked = value;
            }
        }

        /// <summary>
        /// Assigning this directly does not refresh the preview; that happens only on paste or a
        /// checkbox change.
        /// </summary>
        public string InputText { get; set; }

        public DataTable Configuration
        {
            get
            {
                // Yields null if the grid's source is not a DataTable.
                return grdConfiguration.DataSource as DataTable;
            }
            set
            {
                grdConfiguration.DataSource = value;
                grdConfiguration.BestFitColumns();
            }
        }

        private void btnPaste_Click(object sender, EventArgs e)
        {
            try
            {
                LoadContentFromClipboard();
                RefreshGrid();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void chkContainsHeader_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                RefreshGrid();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void LoadContentFromClipboard()
        {
            // Clipboard.GetText returns an empty string when the clipboard holds no text.
            InputText = Clipboard.GetText();
        }

        private void RefreshGrid()
        {
            // Columns are split on tabs, as in text copied from a spreadsheet.
            grdFields.DataSource = DataTableUtil.CreateDataTableFromInputText(InputText, chkContainsHeader.Checked, '\t');
            grdFields.BestFitColumns();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null) { _presenter.UnregisterView(); }
                if (components != null) { components.Dispose(); }
            }
            base.Dispose(disposing);
        }
    }
}
