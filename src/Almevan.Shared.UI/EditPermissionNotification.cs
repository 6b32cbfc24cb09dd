/*
 * Dialog view for picking a folder in a tree and choosing a role or alert for it. The constructor
 * builds the controls in code, wraps the tree's nodes in a DocumentSelectionTreeModel, and
 * registers the view with the presenter when the form loads. Assigning EditPermissionModel or
 * EditNotificationModel relabels the settings row and rebinds the combo box and check box to that
 * model, so edits flow straight into it. User actions leave the form only as events: the selected
 * node's Tag, Ok and Cancel. Dispose unhooks the handlers and unregisters the view.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Dialog editing a permission (folder and role) or a notification (folder and alert) of the library
    /// management: the folder is picked in the library tree.
    /// </summary>
    public class EditPermissionNotification : BaseForm, IEditPermissionNotificationView
    {
        #region Member Variables
        /// <summary>
        /// Set once in the constructor; the view is registered with it on Load and unregistered in
        /// Dispose.
        /// </summary>
        private readonly EditPermissionNotificationPresenter _presenter;
        private EditPermissionModel _editPermissionModel;
        private EditNotificationModel _editNotificationModel;
        private DocumentSelectionTreeModel _documentSelectionTree;
        private TreeView trvFolders;
        private Panel panelSettings;
        private Label lblType;
        private ComboBox cbxType;
        private CheckBox chkApplyRecursively;
        private Panel panelMenu;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region Events

        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<ObjectEventArgs> SelectedNode_Changed;

        #endregion

        #region Constructor

        public EditPermissionNotification(EditPermissionNotificationPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Must follow InitializeControls, because trvFolders is still null before it.
            _documentSelectionTree = new DocumentSelectionTreeModel(trvFolders.Nodes);
            // Registration waits for Load, so RegisterView runs against a view whose controls and
            // tree model already exist.
            Load += View_Load;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The library tree the folder is picked in.
        /// </summary>
        public DocumentSelectionTreeModel DocumentSelectionTree
        {
            get { return _documentSelectionTree; }
        }

        /// <summary>
        /// Gets/sets the permission edited (the dialog then offers the roles).
        /// </summary>
        public EditPermissionModel EditPermissionModel
        {
            get
            {
                return _editPermissionModel;
            }
            set
            {
                // The field is stored even for null, but null skips the rebinding, so the controls
                // stay bound to the previous model.
                _editPermissionModel = value;
                if (value != null)
                {
                    lblType.Text = "Role:";
                    // Binds the combo's SelectedItem to the model property named "SelectedRole",
                    // which must hold RoleType values.
                    BindType(typeof(RoleType), "SelectedRole", value);
                    // Clear first, because WinForms throws when a second binding targets the same
                    // "Checked" property.
                    chkApplyRecursively.DataBindings.Clear();
                    // OnPropertyChanged writes each click into the model at once, not only when
                    // the control is validated.
                    chkApplyRecursively.DataBindings.Add("Checked", value, "ApplyRecursively", false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        /// <summary>
        /// Gets/sets the notification edited (the dialog then offers the alerts).
        /// </summary>
        public EditNotificationModel EditNotificationModel
        {
            get
            {
                return _editNotificationModel;
            }
            set
            {
                _editNotificationModel = value;
                if (value != null)
                {
                    lblType.Text = "Alert:";
                    BindType(typeof(AlertType), "SelectedAlert", value);
                    chkApplyRecursively.DataBindings.Clear();
                    chkApplyRecursively.DataBindings.Add("Checked", value, "ApplyRecursively", false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        #endregion

        #region Methods

        private void BindType(Type enumType, string propertyName, object model)
        {
            // Clears the old SelectedItem binding before the list is replaced, so a second model
            // cannot add a duplicate binding.
            cbxType.DataBindings.Clear();
            // Enum.GetValues lists every member ordered by underlying value; boxing them as
            // objects makes SelectedItem equal to the enum value the model property holds.
            cbxType.DataSource = Enum.GetValues(enumType).Cast<object>().ToList();
            // Formatting is off, so the enum value passes to the model unconverted.
            cbxType.DataBindings.Add("SelectedItem", model, propertyName, false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void InitializeControls()
        {
            // HideSelection false keeps the picked folder highlighted while the focus is on the
            // combo box or buttons.
            trvFolders = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.FixedSingle, Name = "trvFolders" };
            trvFolders.AfterSelect += trvFolders_AfterSelect;

            lblType = new Label { AutoSize = true, Location = new Point(8, 11), Name = "lblType" };
            cbxType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(70, 8), Size = new Size(160, 21), Name = "cbxType" };
            chkApplyRecursively = new CheckBox { AutoSize = true, Location = new Point(245, 10), Text = "Apply to sub folders", Name = "chkApplyRecursively" };
            panelSettings = new Panel { Dock = DockStyle.Bottom, Height = 36, Name = "panelSettings" };
            panelSettings.Controls.Add(lblType);
            panelSettings.Controls.Add(cbxType);
            panelSettings.Controls.Add(chkApplyRecursively);

            btnOk = new Button { Text = "Ok", Name = "btnOk", Size = new Size(75, 23), Location = new Point(262, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, ButtonStyle = ButtonStyle.Highlight };
            btnCancel = new Button { Text = "Cancel", Name = "btnCancel", Size = new Size(75, 23), Location = new Point(343, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right };
            btnOk.Click += btnOk_Click;
            btnCancel.Click += btnCancel_Click;
            panelMenu = new Panel { Dock = DockStyle.Bottom, Size = new Size(430, 40), Name = "panelMenu" };
            panelMenu.Controls.Add(btnOk);
            panelMenu.Controls.Add(btnCancel);

            // Enter triggers btnOk and Escape triggers btnCancel, each through its Click handler.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            BackColor = Color.White;
            ClientSize = new Size(430, 380);
            // WinForms docks the last-added control first, so panelMenu takes the bottom edge,
            // panelSettings sits above it and the tree fills what is left.
            Controls.Add(trvFolders);
            Controls.Add(panelSettings);
            Controls.Add(panelMenu);
            MinimizeBox = false;
            Name = "EditPermissionNotification";
            Text = "Folder";
        }

        #endregion

        #region Event Handlers

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void trvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The node's Tag carries the folder object to the presenter; a null node sends null.
            SelectedNode_Changed?.Invoke(this, new ObjectEventArgs(e.Node != null ? e.Node.Tag : null));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Ok_Clicked?.Invoke(this, EventArgs.Empty);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// The unhooking runs only for disposing true; any exception, including one from
        /// base.Dispose, is swallowed by the empty catch.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    Load -= View_Load;
                    trvFolders.AfterSelect -= trvFolders_AfterSelect;
                    // The null check covers a view built with a null presenter.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
