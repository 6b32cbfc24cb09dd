/*
 * Shows a TableModel's id, name and description in editable boxes and its type name in a label, as
 * label/control rows of a two-column panel. A link below them raises a request for the custom
 * template editor. Setting Table rebinds the controls and moves the DataChanged subscription from
 * the old model to the new one. The new model's changes are re-raised as Table_DataChanged with
 * this control as sender. The view registers with its presenter in the constructor, and
 * unregisters and drops the model subscription on disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Configuration tab of the table editor: id, name and description of the table, its type, and the link
    /// to the editor of its custom template.
    /// </summary>
    public class TableDetailControl : BaseControl, ITableDetailControlView
    {
        #region Member Variables
        private readonly TableDetailControlPresenter _presenter;
        private TableModel _table;
        private TableLayoutPanel tlpMain;
        private TextBox txtId;
        private TextBox txtName;
        private TextBox txtLongName;
        private Label lblTypeValue;
        private System.Windows.Forms.LinkLabel lnkCustomTemplate;
        #endregion

        #region Events

        public event EventHandler<DataChangedEventArgs> Table_DataChanged;
        public event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;

        #endregion

        #region Constructor

        public TableDetailControl(TableDetailControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Needs a non-null presenter, although Dispose tolerates a null one. Registering after
            // InitializeControls means the controls already exist if the presenter touches the
            // view while registering.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the table shown.
        /// </summary>
        public TableModel Table
        {
            get
            {
                return _table;
            }
            set
            {
                // The old model is unsubscribed first. Otherwise its changes would keep raising
                // Table_DataChanged for a table no longer shown.
                if (_table != null)
                {
                    _table.DataChanged -= Table_DataChangedHandler;
                }

                _table = value;
                ResetBindings();

                if (_table != null)
                {
                    _table.DataChanged += Table_DataChangedHandler;
                }
            }
        }

        #endregion

        #region Methods

        private void ResetBindings()
        {
            // Under Mono a binding cleared from its box still follows it: it would write the next table's values into the one shown before.
            Util.FormUtil.StopBindings(new Control[] { txtId, txtName, txtLongName, lblTypeValue });
            txtId.DataBindings.Clear();
            txtName.DataBindings.Clear();
            txtLongName.DataBindings.Clear();
            lblTypeValue.DataBindings.Clear();

            if (_table != null)
            {
                // OnValidation writes a box back to the model only when that box validates, not on
                // each keystroke. The type label uses Never, so it is display only.
                txtId.DataBindings.Add("Text", _table, "Id", false, DataSourceUpdateMode.OnValidation);
                txtName.DataBindings.Add("Text", _table, "Name", false, DataSourceUpdateMode.OnValidation);
                txtLongName.DataBindings.Add("Text", _table, "LongName", false, DataSourceUpdateMode.OnValidation);
                lblTypeValue.DataBindings.Add("Text", _table, "TypeName", false, DataSourceUpdateMode.Never);

                // Read-only state and the link's enabled state follow the new table. With a null
                // table, they keep whatever the previous table set.
                txtId.ReadOnly = _table.IsReadOnly;
                txtName.ReadOnly = _table.IsReadOnly;
                txtLongName.ReadOnly = _table.IsReadOnly;
                lnkCustomTemplate.Enabled = _table.EditCustomTemplateEnabled;
            }
        }

        private void InitializeControls()
        {
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Name = "tlpMain" };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            txtId = new TextBox { Dock = DockStyle.Fill, Name = "txtId" };
            txtName = new TextBox { Dock = DockStyle.Fill, Name = "txtName" };
            txtLongName = new TextBox { Dock = DockStyle.Fill, Name = "txtLongName" };
            lblTypeValue = new Label { AutoSize = true, Name = "lblTypeValue", Anchor = AnchorStyles.Left };
            lnkCustomTemplate = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Edit custom template", Name = "lnkCustomTemplate", Anchor = AnchorStyles.Left };
            lnkCustomTemplate.LinkClicked += lnkCustomTemplate_LinkClicked;

            AddRow("Id:", txtId);
            AddRow("Name:", txtName);
            AddRow("Description:", txtLongName);
            AddRow("Type:", lblTypeValue);
            AddRow(string.Empty, lnkCustomTemplate);

            BackColor = Color.White;
            Controls.Add(tlpMain);
            Name = "TableDetailControl";
            Size = new Size(400, 150);
        }

        private void AddRow(string label, Control control)
        {
            // RowCount++ yields the old count as the new row's index. For example, the first call
            // uses row 0 and leaves RowCount at 1, and the second uses row 1. The caption goes in
            // auto-sized column 0 and the control in column 1, which takes the remaining width.
            int row = tlpMain.RowCount++;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            tlpMain.Controls.Add(control, 1, row);
        }

        #endregion

        #region Event Handlers

        private void Table_DataChangedHandler(object sender, DataChangedEventArgs e)
        {
            // Replaces the model as sender with this control and keeps the model's arguments.
            Table_DataChanged?.Invoke(this, e);
        }

        private void lnkCustomTemplate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenCustomTemplateEditor_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_table != null)
                    {
                        // Unsubscribing keeps the model from holding a reference to this disposed
                        // control through the handler.
                        _table.DataChanged -= Table_DataChangedHandler;
                    }
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
