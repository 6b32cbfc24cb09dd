/*
 * Lets the user pick a database connection from a list and edit an SQL query. The control writes
 * both values to its own data bindings itself rather than waiting for the binding engine. Setting
 * DatabaseConnections refills the combo box and reselects the stored connection name, so the name
 * and the list may be given in either order. Whether the combo, edit button, query box and builder
 * link respond is worked out in one place from three flags. Clicks and the query box's action
 * request are re-raised as the control's own events, and the dialogs are opened through
 * NavigationManager with the top form as owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Editor of an SQL query and of the database connection it runs on, with access to the connection editor
    /// and to the query builder.
    /// </summary>
    public class SQLQueryControl : BaseControl, ISQLQueryControlView, IBaseView
    {
        #region Member Variables
        /// <summary>
        /// Given in the constructor; the view registers with it there and unregisters from it in
        /// Dispose.
        /// </summary>
        private readonly SQLQueryControlPresenter _presenter;
        /// <summary>
        /// Starts empty rather than null, and the setter replaces null with an empty list, so
        /// lookups over it need no null check.
        /// </summary>
        private List<DatabaseConnection> _databaseConnections = new List<DatabaseConnection>();
        /// <summary>
        /// These three flags are the inputs of UpdateEnabled, and ReadOnly wins over the other two.
        /// The query flag starts false, so the query box is read-only and the builder link disabled
        /// until QueryEnabled is set.
        /// </summary>
        private bool _readOnly;
        private bool _connectionEnabled = true;
        private bool _queryEnabled;
        /// <summary>
        /// Kept apart from the combo's selection: it survives a name with no matching connection,
        /// and it is what the DatabaseConnectionName getter hands to the binding.
        /// </summary>
        private string _databaseConnectionName;

        private TableLayoutPanel tlpMain;
        private Label lblDatabaseConnection;
        private ComboBox cbxDatabaseConnection;
        private CommonActionButton btnEditDatabaseConnection;
        private System.Windows.Forms.LinkLabel btnOpenQueryBuilder;
        private CxRichTextBox txtQuery;
        #endregion

        #region Events

        public event EventHandler<TextSelectionActionsNeededEventArgs> Query_Actions_Needed;

        public event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;

        public event EventHandler<EventArgs> OpenQueryBuilder_Clicked;

        #endregion

        #region Constructor

        /// <summary>
        /// Create the control and register it with its presenter.
        /// </summary>
        public SQLQueryControl(SQLQueryControlPresenter presenter)
        {
            // InitializeControls must run before registration, because the property setters write
            // straight to the child controls, which are null until then.
            _presenter = presenter;
            InitializeControls();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the name of the database connection the query runs on.
        /// </summary>
        public string DatabaseConnectionName
        {
            get
            {
                return _databaseConnectionName;
            }
            set
            {
                _databaseConnectionName = value;
                // FirstOrDefault gives null when no connection has that name or the list is empty,
                // which clears the combo, but the name is still kept. Example: setting the name to
                // Sales before the list arrives leaves the combo blank, and assigning a list
                // containing Sales later selects it. Setting SelectedItem from code doesn't raise
                // SelectionChangeCommitted, so nothing is written back to the binding here.
                cbxDatabaseConnection.SelectedItem = _databaseConnections.FirstOrDefault(c => c.Name == value);
            }
        }

        /// <summary>
        /// Gets/sets the SQL query.
        /// </summary>
        public string Query
        {
            get { return txtQuery.Text; }
            // Null is shown as an empty box.
            set { txtQuery.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets/sets the database connections to pick from.
        /// </summary>
        public List<DatabaseConnection> DatabaseConnections
        {
            get
            {
                return _databaseConnections;
            }
            set
            {
                // The name is saved first and reapplied at the end because clearing the items
                // drops the combo's selection. Reapplying it selects the connection of that name
                // in the new list, or nothing.
                string name = _databaseConnectionName;
                _databaseConnections = value ?? new List<DatabaseConnection>();
                cbxDatabaseConnection.Items.Clear();
                // AddRange takes an object array, hence the Cast; DisplayMember shows each
                // connection's Name.
                cbxDatabaseConnection.Items.AddRange(_databaseConnections.Cast<object>().ToArray());
                DatabaseConnectionName = name;
            }
        }

        /// <summary>
        /// Gets/sets whether the query and the connection are only shown.
        /// </summary>
        public bool ReadOnly
        {
            get { return _readOnly; }
            // Each flag setter reapplies all three flags at once, so the flags may be set in any
            // order.
            set { _readOnly = value; UpdateEnabled(); }
        }

        /// <summary>
        /// Gets/sets whether the connection may be chosen (not when a default connection is used).
        /// </summary>
        public bool ConnectionEnabled
        {
            get { return _connectionEnabled; }
            set { _connectionEnabled = value; UpdateEnabled(); }
        }

        /// <summary>
        /// Gets/sets whether the query may be edited and built.
        /// </summary>
        public bool QueryEnabled
        {
            get { return _queryEnabled; }
            set { _queryEnabled = value; UpdateEnabled(); }
        }

        /// <summary>
        /// Gets/sets whether the query is written to its binding when the query box is left rather than at each change.
        /// </summary>
        public bool PropertyChangedOnValidation { get; set; }

        #endregion

        #region Methods

        public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data)
        {
            // Opens the editor through the shared NavigationManager with TopForm as owner and
            // returns its presenter to the caller.
            return NavigationManager.Instance.ShowDatabaseConnectionEditor(TopForm, data);
        }

        public QueryBuilderPresenter ShowQueryBuilder(QueryBuilderModel data)
        {
            return NavigationManager.Instance.ShowQueryBuilder(TopForm, data);
        }

        private void UpdateEnabled()
        {
            // Example: ReadOnly false, ConnectionEnabled true and QueryEnabled false give an
            // active combo and edit button, a read-only query box and a disabled builder link.
            // ReadOnly true turns all four off, whatever the other flags are.
            cbxDatabaseConnection.Enabled = !_readOnly && _connectionEnabled;
            btnEditDatabaseConnection.Enabled = !_readOnly && _connectionEnabled;
            txtQuery.ReadOnly = _readOnly || !_queryEnabled;
            btnOpenQueryBuilder.Enabled = !_readOnly && _queryEnabled;
        }

        private void InitializeControls()
        {
            // Row 0 holds the label, combo, edit button and builder link; row 1 holds the query
            // box across all four columns. Column 1 and row 1 take the percentage share, so the
            // combo widens and the query box grows with the control while the rest keep their
            // natural size.
            tlpMain = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 2 };
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));

            lblDatabaseConnection = new Label { Text = "Database connection:", AutoSize = true, Anchor = AnchorStyles.Left };
            cbxDatabaseConnection = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name", Dock = DockStyle.Fill, Name = "cbxDatabaseConnection" };
            btnEditDatabaseConnection = new CommonActionButton { ActionType = CommonActionType.Edit, SizeMode = PictureBoxSizeMode.AutoSize, Anchor = AnchorStyles.Left, Name = "btnEditDatabaseConnection" };
            btnOpenQueryBuilder = new System.Windows.Forms.LinkLabel { Text = "Query builder", AutoSize = true, Anchor = AnchorStyles.Left, Name = "btnOpenQueryBuilder" };
            txtQuery = new CxRichTextBox { Dock = DockStyle.Fill, Name = "txtQuery" };

            tlpMain.Controls.Add(lblDatabaseConnection, 0, 0);
            tlpMain.Controls.Add(cbxDatabaseConnection, 1, 0);
            tlpMain.Controls.Add(btnEditDatabaseConnection, 2, 0);
            tlpMain.Controls.Add(btnOpenQueryBuilder, 3, 0);
            tlpMain.Controls.Add(txtQuery, 0, 1);
            tlpMain.SetColumnSpan(txtQuery, 4);
            Controls.Add(tlpMain);

            cbxDatabaseConnection.SelectionChangeCommitted += CbxDatabaseConnection_SelectionChangeCommitted;
            btnEditDatabaseConnection.Click += BtnEditDatabaseConnection_Click;
            btnOpenQueryBuilder.LinkClicked += BtnOpenQueryBuilder_LinkClicked;
            txtQuery.Actions_Needed += TxtQuery_Actions_Needed;
            txtQuery.TextChanged += TxtQuery_TextChanged;
            txtQuery.Validated += TxtQuery_Validated;
            // Applies the initial flag values, with the query off, to the new controls.
            UpdateEnabled();
        }

        /// <summary>
        /// Tell the bindings of a property that its value changed in the control (no value is written as null, not as DBNull).
        /// </summary>
        private void WriteBinding(string propertyName)
        {
            // WriteValue reads the control's current property value and stores it in the data
            // source. Only bindings on the given property are touched, and none at all if that
            // property isn't bound.
            foreach (Binding binding in DataBindings)
            {
                if (binding.PropertyName == propertyName)
                {
                    binding.DataSourceNullValue = null;
                    binding.WriteValue();
                }
            }
        }

        #endregion

        #region Event Handling

        private void CbxDatabaseConnection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The field must be set before WriteBinding, since the binding reads the property
            // getter, which returns this field. SelectionChangeCommitted fires only when the user
            // picks an item, so a selection made from code never reaches this handler.
            _databaseConnectionName = (cbxDatabaseConnection.SelectedItem as DatabaseConnection)?.Name;
            WriteBinding("DatabaseConnectionName");
        }

        private void TxtQuery_TextChanged(object sender, EventArgs e)
        {
            // Exactly one of this handler and TxtQuery_Validated writes the query, chosen by
            // PropertyChangedOnValidation: false writes at each change, true writes once when
            // focus leaves the box.
            if (!PropertyChangedOnValidation)
            {
                WriteBinding("Query");
            }
        }

        private void TxtQuery_Validated(object sender, EventArgs e)
        {
            if (PropertyChangedOnValidation)
            {
                WriteBinding("Query");
            }
        }

        private void BtnEditDatabaseConnection_Click(object sender, EventArgs e)
        {
            OpenDatabaseConnectionEditor_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void BtnOpenQueryBuilder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenQueryBuilder_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void TxtQuery_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            // Passes the same argument object on with this control as sender, so whatever a
            // listener sets on it is on the object the query box raised.
            Query_Actions_Needed?.Invoke(this, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    // Detaches the view from its presenter before the base disposes the child
                    // controls.
                    _presenter.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
