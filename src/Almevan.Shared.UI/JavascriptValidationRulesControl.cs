/*
 * A grid of JavaScript validation rules, built in code and bound to the Scripts of a
 * JavascriptValidationRulesModel. Add creates a JsScript and lets NewScript_Added handlers fill
 * it. It then appends the script and raises Data_Changed. Edit, delete and delete all only raise
 * events for the presenter to act on. The enabled column stays hidden and read-only until
 * EnableJsScriptToggling; after that, ticking a box commits at once and raises Data_Changed. The
 * presenter is registered in the constructor and unregistered on disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// List of the JavaScript validation rules of an element or a task: add (the owner fills the new script in),
    /// edit (double click), delete one or all; the enabled box and the group column are offered when asked.
    /// </summary>
    public class JavascriptValidationRulesControl : BaseControl, IJavascriptValidationRulesControlView
    {
        #region Member Variables
        private readonly JavascriptValidationRulesControlPresenter _presenter;
        private JavascriptValidationRulesModel _data;
        /// <summary>
        /// Stored so the enabled column ends in the same state whichever of IsReadOnly and
        /// EnableJsScriptToggling is called first.
        /// </summary>
        private bool _isReadOnly;
        private DataGridView grdScripts;
        private DataGridViewCheckBoxColumn colEnabled;
        private DataGridViewTextBoxColumn colGroupName;
        private FlowLayoutPanel flpActions;
        private System.Windows.Forms.LinkLabel btnAdd;
        private System.Windows.Forms.LinkLabel btnEdit;
        private System.Windows.Forms.LinkLabel btnDelete;
        private System.Windows.Forms.LinkLabel btnDeleteAll;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Data_Changed;
        public event EventHandler<ObjectEventArgs<JsScript>> NewScript_Added;
        public event EventHandler<ObjectEventArgs<JsScript>> Edit_Clicked;
        public event EventHandler<ObjectEventArgs<JsScript>> Delete_Clicked;
        public event EventHandler<EventArgs> DeleteAll_Clicked;

        #endregion

        #region Constructor

        public JavascriptValidationRulesControl(JavascriptValidationRulesControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the scripts shown.
        /// </summary>
        public JavascriptValidationRulesModel Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                // The grid shows the Scripts collection; a null model empties the grid.
                grdScripts.DataSource = value != null ? value.Scripts : null;
            }
        }

        /// <summary>
        /// The script of the current row (null when none).
        /// </summary>
        public JsScript SelectedScript
        {
            // The row's DataBoundItem is cast to JsScript, so a row bound to anything else also
            // gives null.
            get { return grdScripts.CurrentRow != null ? grdScripts.CurrentRow.DataBoundItem as JsScript : null; }
        }

        public bool IsReadOnly
        {
            set
            {
                // Edit is left enabled in read-only mode, so a script can still be opened.
                _isReadOnly = value;
                btnAdd.Enabled = !value;
                btnDelete.Enabled = !value;
                btnDeleteAll.Enabled = !value;
                // The enabled column is editable only when it is visible and the list is not
                // read-only. For example, with read-only false but the column hidden, ReadOnly
                // becomes true until EnableJsScriptToggling shows it.
                colEnabled.ReadOnly = value || !colEnabled.Visible;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Show the group of each script.
        /// </summary>
        public void EnableGroupingByJsScriptGroup()
        {
            colGroupName.Visible = true;
        }

        /// <summary>
        /// Let the scripts be switched on and off.
        /// </summary>
        public void EnableJsScriptToggling()
        {
            colEnabled.Visible = true;
            // Example of the order rule: IsReadOnly(false) first sets ReadOnly true, because the
            // column is hidden. This call then shows the column and sets ReadOnly false. The
            // reverse order ends the same.
            colEnabled.ReadOnly = _isReadOnly;
        }

        private void InitializeControls()
        {
            // Columns are declared by hand and bound by DataPropertyName, so only the four listed
            // JsScript properties appear. Single full-row selection gives SelectedScript one
            // current row.
            grdScripts = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                MultiSelect = false,
                BackgroundColor = Color.White,
                BorderStyle = BorderStyle.None,
                RowHeadersVisible = false,
                Name = "grdScripts"
            };
            // FillWeight shares the width in proportion: with all four columns shown, the enabled
            // column gets 20 of 220 parts, about 9%.
            colEnabled = new DataGridViewCheckBoxColumn { DataPropertyName = "Enabled", HeaderText = "Enabled", Name = "colEnabled", Visible = false, ReadOnly = true, FillWeight = 20 };
            colGroupName = new DataGridViewTextBoxColumn { DataPropertyName = "GroupName", HeaderText = "Group", Name = "colGroupName", Visible = false, ReadOnly = true, FillWeight = 40 };
            grdScripts.Columns.Add(colEnabled);
            grdScripts.Columns.Add(colGroupName);
            grdScripts.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = "Name", Name = "colName", ReadOnly = true, FillWeight = 60 });
            grdScripts.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Description", HeaderText = "Description", Name = "colDescription", ReadOnly = true, FillWeight = 100 });
            grdScripts.CellDoubleClick += grdScripts_CellDoubleClick;
            // Together with CellValueChanged, this makes a click on an enabled box take effect at
            // once.
            grdScripts.CurrentCellDirtyStateChanged += grdScripts_CurrentCellDirtyStateChanged;
            grdScripts.CellValueChanged += grdScripts_CellValueChanged;

            btnAdd = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Add", Name = "btnAdd" };
            btnEdit = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Edit", Name = "btnEdit" };
            btnDelete = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Delete", Name = "btnDelete" };
            btnDeleteAll = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Delete all", Name = "btnDeleteAll" };
            btnAdd.LinkClicked += btnAdd_LinkClicked;
            btnEdit.LinkClicked += btnEdit_LinkClicked;
            btnDelete.LinkClicked += btnDelete_LinkClicked;
            btnDeleteAll.LinkClicked += btnDeleteAll_LinkClicked;
            flpActions = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Name = "flpActions" };
            flpActions.Controls.AddRange(new Control[] { btnAdd, btnEdit, btnDelete, btnDeleteAll });

            BackColor = Color.White;
            Controls.Add(grdScripts);
            Controls.Add(flpActions);
            Name = "JavascriptValidationRulesControl";
        }

        #endregion

        #region Event Handlers

        private void btnAdd_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Without a model or a Scripts list nothing is created.
            if (_data == null || _data.Scripts == null)
            {
                return;
            }

            JsScript script = new JsScript();
            // Handlers run before the script is added, so they can fill it in first.
            NewScript_Added?.Invoke(this, new ObjectEventArgs<JsScript>(script));
            _data.Scripts.Add(script);
            Data_Changed?.Invoke(this, EventArgs.Empty);
        }

        private void btnEdit_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            JsScript script = SelectedScript;
            if (script != null)
            {
                Edit_Clicked?.Invoke(this, new ObjectEventArgs<JsScript>(script));
            }
        }

        private void grdScripts_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row index -1) are ignored, and double clicks on the enabled column do
            // not open the script.
            if (e.RowIndex >= 0 && e.ColumnIndex != colEnabled.Index)
            {
                // The Edit handler is reused; it does not read its event args, so null is passed.
                btnEdit_LinkClicked(sender, null);
            }
        }

        private void btnDelete_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            JsScript script = SelectedScript;
            if (script != null)
            {
                Delete_Clicked?.Invoke(this, new ObjectEventArgs<JsScript>(script));
            }
        }

        private void btnDeleteAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Raised without checking for a model or any scripts.
            DeleteAll_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void grdScripts_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A check box change stays pending until the cell is left. Committing it here makes
            // CellValueChanged fire on the click itself.
            if (grdScripts.IsCurrentCellDirty && grdScripts.CurrentCell is DataGridViewCheckBoxCell)
            {
                grdScripts.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void grdScripts_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only the enabled column is editable, so only it reports a change.
            if (e.RowIndex >= 0 && e.ColumnIndex == colEnabled.Index)
            {
                Data_Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Detaches this view from its presenter; the null check skips the call when no
                    // presenter was given.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
