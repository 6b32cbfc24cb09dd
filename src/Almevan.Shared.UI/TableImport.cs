/*
 * Imports table entries through one custom TabPage holding a data-source combo box (Excel, SQL,
 * text), a keep-current-values check box and a settings panel, with an Ok/Cancel bar below. The
 * presenter is registered when the form loads. Selection changes, Ok and Cancel are then re-raised
 * as events. For a source, the matching Show method asks NavigationManager for its settings
 * control and presenter, and AddControl swaps the control into the settings panel.
 * CloseTableImport ends the dialog with OK, and Cancel closes it through its DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog importing the entries of a table from an Excel file, an SQL query or a text:
    /// the chosen data source shows its settings control; Ok imports.
    /// </summary>
    public class TableImport : BaseForm, ITableImportView
    {
        #region Member Variables
        private readonly TableImportPresenter _presenter;
        private TableModel _table;

        private TabControl tabTableImport;
        private TabPage tabTableImportPage;
        private Label lblDataSourceType;
        private ComboBox cbxDataSourceType;
        private CheckBox chkKeepCurrentValues;
        private Panel panSettings;
        private Panel panelMenu;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> DataSourceType_SelectedIndexChanged;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public TableImport(TableImportPresenter presenter)
        {
            _presenter = presenter;

            InitializeControls();
            // Registration waits for Load instead of running during construction.
            Load += View_Load;
        }

        #endregion

        #region Properties

        public TableModel Table
        {
            get { return _table; }
            set { _table = value; }
        }

        /// <summary>
        /// The selected data source type.
        /// </summary>
        public ImportTableEntryType SelectedImportTableEntryType
        {
            get
            {
                // SelectedValue is type-checked rather than cast. Before the list is bound, or
                // with nothing selected, it is not an ImportTableEntryType, and Excel is returned
                // instead.
                return cbxDataSourceType.SelectedValue is ImportTableEntryType ? (ImportTableEntryType)cbxDataSourceType.SelectedValue : ImportTableEntryType.Excel;
            }
            set
            {
                // Selection by value depends on InitializeDisplay having set ValueMember to each
                // pair's Value.
                cbxDataSourceType.SelectedValue = value;
            }
        }

        /// <summary>
        /// Whether the entries already in the table are kept (the imported ones are added).
        /// </summary>
        public bool KeepCurrentValues
        {
            get { return chkKeepCurrentValues.Checked; }
            set { chkKeepCurrentValues.Checked = value; }
        }

        #endregion

        #region Methods

        public void InitializeDisplay()
        {
            // Each entry pairs a display name with its enum value, and this array's order sets the
            // order of the list.
            var kvps = new List<KeyValuePair<string, ImportTableEntryType>>();
            foreach (ImportTableEntryType item in new[] { ImportTableEntryType.Excel, ImportTableEntryType.SQL, ImportTableEntryType.Text })
            {
                kvps.Add(new KeyValuePair<string, ImportTableEntryType>(item.GetDisplayName(), item));
            }

            // The handler is detached while the list is bound, because assigning DataSource
            // changes the selection and would forward SelectedIndexChanged in the middle of setup.
            cbxDataSourceType.SelectedIndexChanged -= cbxDataSourceType_SelectedIndexChanged;
            // DisplayMember and ValueMember are set before DataSource, so from the first item the
            // box shows names and SelectedValue yields the enum.
            cbxDataSourceType.DisplayMember = "Key";
            cbxDataSourceType.ValueMember = "Value";
            cbxDataSourceType.DataSource = kvps;
            cbxDataSourceType.SelectedIndexChanged += cbxDataSourceType_SelectedIndexChanged;
        }

        public TableImportExcelControlPresenter ShowTableImportExcelControl()
        {
            // Passes this form to NavigationManager and returns whatever presenter it gives back
            // for the Excel settings control. The SQL and text variants below follow the same
            // pattern.
            return NavigationManager.Instance.ShowTableImportExcelControl(this);
        }

        public TableImportSQLControlPresenter ShowTableImportSQLControl()
        {
            return NavigationManager.Instance.ShowTableImportSQLControl(this);
        }

        public TableImportTextControlPresenter ShowTableImportTextControl()
        {
            return NavigationManager.Instance.ShowTableImportTextControl(this);
        }

        public void CloseTableImport()
        {
            // DialogResult is set before Close so a ShowDialog caller sees OK. The Ok button has
            // no DialogResult of its own, so this call is what ends the dialog on Ok.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Show the settings control of the selected data source.
        /// </summary>
        public void AddControl(Control control)
        {
            // A null control is ignored, and the current settings control stays shown.
            if (control != null)
            {
                // Enumerates a snapshot, because disposing a control removes it from its parent's
                // collection and would break enumeration of the live collection. The old controls
                // are disposed, not just removed, so switching sources does not keep them alive.
                foreach (Control item in panSettings.Controls.Cast<Control>().ToList())
                {
                    item.Dispose();
                }

                // Dock is set before adding, so the new control fills the panel as soon as it
                // appears. Clear then empties anything left after the disposal loop.
                control.Dock = DockStyle.Fill;
                panSettings.Controls.Clear();
                panSettings.Controls.Add(control);
            }
        }

        private void InitializeControls()
        {
            tabTableImport = new TabControl();
            // Resolves to this namespace's TabPage class. Its Dock stays Fill, and its control
            // collection refuses nested pages.
            tabTableImportPage = new TabPage();
            lblDataSourceType = new Label();
            cbxDataSourceType = new ComboBox();
            chkKeepCurrentValues = new CheckBox();
            panSettings = new Panel();
            panelMenu = new Panel();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();

            lblDataSourceType.AutoSize = true;
            lblDataSourceType.Location = new Point(8, 12);
            lblDataSourceType.Name = "lblDataSourceType";
            lblDataSourceType.Text = "Data source:";

            cbxDataSourceType.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxDataSourceType.Location = new Point(100, 8);
            cbxDataSourceType.Name = "cbxDataSourceType";
            cbxDataSourceType.Size = new Size(200, 21);

            chkKeepCurrentValues.AutoSize = true;
            chkKeepCurrentValues.Location = new Point(320, 10);
            chkKeepCurrentValues.Name = "chkKeepCurrentValues";
            chkKeepCurrentValues.Text = "Keep current values";

            // Anchored on all four sides, so the settings area grows and shrinks with the dialog.
            panSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panSettings.Location = new Point(8, 40);
            panSettings.Name = "panSettings";
            panSettings.Size = new Size(560, 300);

            tabTableImportPage.BackColor = Color.White;
            tabTableImportPage.Name = "tabTableImportPage";
            tabTableImportPage.Size = new Size(576, 346);
            tabTableImportPage.Text = "Import";
            tabTableImportPage.Controls.Add(panSettings);
            tabTableImportPage.Controls.Add(chkKeepCurrentValues);
            tabTableImportPage.Controls.Add(cbxDataSourceType);
            tabTableImportPage.Controls.Add(lblDataSourceType);

            tabTableImport.Dock = DockStyle.Fill;
            tabTableImport.Name = "tabTableImport";
            tabTableImport.Size = new Size(584, 380);
            tabTableImport.Controls.Add(tabTableImportPage);
            tabTableImport.SelectedIndex = 0;

            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnOk.ButtonStyle = ButtonStyle.Highlight;
            btnOk.Location = new Point(410, 8);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.Text = "Ok";
            btnOk.Click += btnOk_Click;

            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // With DialogResult.Cancel, one click both closes the modal dialog and raises
            // Cancel_Clicked through btnCancel_Click.
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(495, 8);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Click += btnCancel_Click;

            panelMenu.Dock = DockStyle.Bottom;
            panelMenu.Size = new Size(584, 40);
            panelMenu.Name = "panelMenu";
            panelMenu.Controls.Add(btnOk);
            panelMenu.Controls.Add(btnCancel);

            // Enter clicks Ok, and Escape clicks Cancel.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(584, 420);
            Controls.Add(tabTableImport);
            Controls.Add(panelMenu);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TableImport";
            Text = "Import Table";
            ResumeLayout(false);
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
            cbxDataSourceType.SelectedIndexChanged += cbxDataSourceType_SelectedIndexChanged;
        }

        private void cbxDataSourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataSourceType_SelectedIndexChanged?.Invoke(sender, e);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Detaches the Load handler and unregisters from the presenter only on
                    // explicit disposal. A null presenter is skipped.
                    Load -= View_Load;
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
