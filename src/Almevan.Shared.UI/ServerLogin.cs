/*
 * Acts as the passive view of a login dialog. Each button and link click becomes a public event
 * for the presenter, and the text boxes, check box and library list are data-bound to a
 * ServerLoginModel. The presenter switches among five layouts by setting one section flag. The
 * presenter is passed in at construction but only registered once the message loop first goes idle
 * after loading, and it is unregistered on dispose. Closing is gated by _handleClose: any close
 * not started through CloseServerLogin is vetoed and reported as a cancel click, so the presenter
 * decides when the form really closes.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

#endregion

namespace Almevan.Shared.UI
{
/// <summary>
/// Implements both view interfaces; IBaseView.Show is implemented explicitly at the end of the
/// class so calls through that interface reach the plain modeless Form.Show.
/// </summary>
public class ServerLogin : BaseForm, IServerLoginView, IBaseView
{
    #region Attributes

    /// <summary>
    /// Kept for the form's lifetime: registered with this view on the first idle after load and
    /// unregistered in Dispose.
    /// </summary>
    private ServerLoginPresenter _presenter;
    /// <summary>
    /// Current model; all field bindings and the library combo's SelectedValue binding point at
    /// this object, so it must only be replaced through the ServerLoginData setter.
    /// </summary>
    private ServerLoginModel _serverLoginData;
    /// <summary>
    /// Stays false until CloseServerLogin runs; while false, View_FormClosing vetoes every close
    /// attempt.
    /// </summary>
    private bool _handleClose;

    #endregion

    #region Constructors

    public ServerLogin(ServerLoginPresenter presenter)
    {
        _presenter = presenter;

        InitializeComponent();

        // The handler takes CancelEventArgs, which the FormClosing delegate accepts because
        // FormClosingEventArgs derives from it; this catches closes from the title bar or system
        // menu as well as from buttons.
        FormClosing += View_FormClosing;
    }

    #endregion

    #region Events

    public event EventHandler<EventArgs> ServerLogin_DataChanged;
    public event EventHandler<EventArgs> Ok_Clicked;
    public event EventHandler<EventArgs> SelectLibrary_Clicked;
    public event EventHandler<EventArgs> RefreshAvailableLibraries_Clicked;
    public event EventHandler<EventArgs> CreateLibrary_Clicked;
    public event EventHandler<EventArgs> Register_Clicked;
    public event EventHandler<EventArgs> CannotAccessAccount_Clicked;
    public event EventHandler<EventArgs> CreateUser_Clicked;
    public event EventHandler<EventArgs> ResetPassword_Clicked;
    public event EventHandler<EventArgs> OnlineHelp_Clicked;
    public event EventHandler<EventArgs> Cancel_Clicked;

    #endregion

    #region Events management

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Registration waits for Application.Idle so the presenter only gets the view after
        // loading has finished and pending messages have been processed.
        Application.Idle += View_Load;
    }

    private void View_Load(object sender, EventArgs e)
    {
        // Idle fires repeatedly, so the handler unsubscribes itself first; this makes registration
        // happen exactly once.
        Application.Idle -= View_Load;
        // Hands the presenter this view together with the library's resource manager.
        _presenter.RegisterView(this, Resources.Resource.ResourceManager);
    }

    private void View_FormClosing(object sender, CancelEventArgs e)
    {
        // A close that CloseServerLogin did not start is reported to the presenter as a cancel
        // click.
        if (!_handleClose)
        {
            OnCancel_Clicked(sender, e);
        }

        // With _handleClose false, Cancel becomes true and the form stays open; the close only
        // goes through after the presenter calls CloseServerLogin.
        e.Cancel = !_handleClose;
    }

    /// <summary>
    /// Relays the model's DataChanged event outward as ServerLogin_DataChanged, passing the model's
    /// own sender and arguments unchanged.
    /// </summary>
    private void serverLoginData_DataChanged(object sender, EventArgs e)
    {
        OnServerLogin_DataChanged(sender, e);
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        OnOk_Clicked(sender, e);
    }

    private void btnSelectLibrary_Click(object sender, EventArgs e)
    {
        OnSelectLibrary_Clicked(sender, e);
    }

    private void btnRefreshAvailableLibraries_Click(object sender, EventArgs e)
    {
        OnRefreshAvailableLibraries_Clicked(sender, e);
        // Event handlers run synchronously, so by this point subscribers have handled the refresh
        // and the list that drops down is the updated one.
        cbxLibrary.DroppedDown = true;
    }

    private void btnCreateLibrary_Click(object sender, EventArgs e)
    {
        OnCreateLibrary_Clicked(sender, e);
    }

    /// <summary>
    /// LinkLabel handlers pass their LinkLabelLinkClickedEventArgs on as plain EventArgs.
    /// </summary>
    private void btnRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OnRegister_Clicked(sender, e);
    }

    private void btnCantAccessAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OnCannotAccessAccount_Clicked(sender, e);
    }

    private void btnCreateUser_Click(object sender, EventArgs e)
    {
        OnCreateUser_Clicked(sender, e);
    }

    private void btnResetPassword_Click(object sender, EventArgs e)
    {
        OnResetPassword_Clicked(sender, e);
    }

    private void btnOnlineHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        OnOnlineHelp_Clicked(sender, e);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        OnCancel_Clicked(sender, e);
    }

    #endregion

    #region IServerLoginView Members

    /// <summary>
    /// The enable toggles are write-only; the presenter pushes state in and never reads it back.
    /// </summary>
    public bool LoginEnabled
    {
        set
        {
            btnLogin.Enabled = value;
        }
    }

    public bool CreateLibraryEnabled
    {
        set
        {
            btnCreateLibrary.Enabled = value;
        }
    }

    public bool CreateUserEnabled
    {
        set
        {
            btnCreateUser.Enabled = value;
        }
    }

    public bool ResetPasswordEnabled
    {
        set
        {
            btnResetPassword.Enabled = value;
        }
    }

    /// <summary>
    /// The section setters also write panUserInfo.Visible, so whichever of them or this property is
    /// set last decides its visibility.
    /// </summary>
    public bool UserInfoEnabled
    {
        set
        {
            panUserInfo.Visible = value;
        }
    }

// Display modes
    public bool LoginSectionEnabled
    {
        // Reads the mode back from btnLogin's visibility rather than from a stored flag.
        get
        {
            return btnLogin.Visible;
        }

        // Like every section setter, this writes the visibility of each panel and action button,
        // so one assignment of true fully switches the layout. True shows the URL, username,
        // password, remember-me and problem links plus Login, and hides confirm password, user
        // info, new library, help and the library picker. False simply inverts these controls and
        // does not select any other mode.
        set
        {
            panConfirmPassword.Visible = !value;
            panPassword.Visible = value;
            panRememberMe.Visible = value;
            panUserInfo.Visible = !value;
            panUsername.Visible = value;
            panUrl.Visible = value;
            panNewLibrary.Visible = !value;
            panCantAccessAccount.Visible = !value;
            panProblem.Visible = value;
            panSelectLibrary.Visible = !value;

            btnLogin.Visible = value;
            btnCreateUser.Visible = !value;
            btnResetPassword.Visible = !value;
            btnCreateLibrary.Visible = !value;
            btnSelectLibrary.Visible = !value;

            lblRegister.Visible = value;
            btnRegister.Visible = value;
            btnCantAccessAccount.Visible = value;

            lblRequiredField.Visible = value;

            // Focus and AcceptButton move to btnLogin whichever value was assigned, so Enter then
            // triggers Login.
            btnLogin.Focus();
            AcceptButton = btnLogin;
        }
    }

    public bool RegisterSectionEnabled
    {
        get
        {
            // Register mode is detected through the confirm-password panel, which this mode's true
            // setter shows.
            return panConfirmPassword.Visible;
        }

        set
        {
            // True adds confirm password, user info and Create User to the credential fields, and
            // hides remember-me, the register prompt and Login. The can't-access link stays
            // visible, so the user can switch to the help mode from here.
            panConfirmPassword.Visible = value;
            panPassword.Visible = value;
            panRememberMe.Visible = !value;
            panUserInfo.Visible = value;
            panUsername.Visible = value;
            panUrl.Visible = value;
            panNewLibrary.Visible = !value;
            panCantAccessAccount.Visible = !value;
            panProblem.Visible = value;
            panSelectLibrary.Visible = !value;

            btnLogin.Visible = !value;
            btnCreateUser.Visible = value;
            btnResetPassword.Visible = !value;
            btnCreateLibrary.Visible = !value;
            btnSelectLibrary.Visible = !value;

            lblRegister.Visible = !value;
            btnRegister.Visible = !value;
            btnCantAccessAccount.Visible = value;

            lblRequiredField.Visible = value;

            btnCreateUser.Focus();
            AcceptButton = btnCreateUser;
        }
    }

    public bool CantAccessAccountSectionEnabled
    {
        get
        {
            // The help mode is detected through panCantAccessAccount's visibility.
            return panCantAccessAccount.Visible;
        }

        set
        {
            // True shows only the URL, username, help panel and problem panel, with Reset Password
            // as the sole action. The register link stays visible and the can't-access link is
            // hidden.
            panConfirmPassword.Visible = !value;
            panPassword.Visible = !value;
            panRememberMe.Visible = !value;
            panUserInfo.Visible = !value;
            panUsername.Visible = value;
            panUrl.Visible = value;
            panNewLibrary.Visible = !value;
            panCantAccessAccount.Visible = value;
            panProblem.Visible = value;
            panSelectLibrary.Visible = !value;

            btnLogin.Visible = !value;
            btnCreateUser.Visible = !value;
            btnResetPassword.Visible = value;
            btnCreateLibrary.Visible = !value;
            btnSelectLibrary.Visible = !value;

            lblRegister.Visible = value;
            btnRegister.Visible = value;
            btnCantAccessAccount.Visible = !value;

            lblRequiredField.Visible = value;

            btnResetPassword.Focus();
            AcceptButton = btnResetPassword;
        }
    }

    public bool SelectLibrarySectionEnabled
    {
        get
        {
            // The library-picker mode is detected through panSelectLibrary's visibility.
            return panSelectLibrary.Visible;
        }

        set
        {
            // True hides every input panel except the library picker. lblRegister, btnRegister and
            // btnCantAccessAccount are not set here; they vanish along with their parent
            // panProblem.
            panConfirmPassword.Visible = !value;
            panPassword.Visible = !value;
            panRememberMe.Visible = !value;
            panUserInfo.Visible = !value;
            panUsername.Visible = !value;
            panUrl.Visible = !value;
            panNewLibrary.Visible = !value;
            panCantAccessAccount.Visible = !value;
            panProblem.Visible = !value;
            panSelectLibrary.Visible = value;

            btnLogin.Visible = !value;
            btnCreateUser.Visible = !value;
            btnResetPassword.Visible = !value;
            btnCreateLibrary.Visible = !value;
            btnSelectLibrary.Visible = value;

            // Unlike the other modes, the required-field note is hidden when this mode is turned
            // on.
            lblRequiredField.Visible = !value;

            btnSelectLibrary.Focus();
            AcceptButton = btnSelectLibrary;
        }
    }

    public bool NewLibrarySectionEnabled
    {
        get
        {
            return panNewLibrary.Visible;
        }

        set
        {
            // True leaves only the new-library panel and Create Library visible. The links inside
            // panProblem again disappear with their hidden parent rather than being set one by
            // one.
            panUrl.Visible = !value;
            panSelectLibrary.Visible = !value;
            panUsername.Visible = !value;
            panUserInfo.Visible = !value;
            panConfirmPassword.Visible = !value;
            panPassword.Visible = !value;
            panRememberMe.Visible = !value;
            panProblem.Visible = !value;
            panNewLibrary.Visible = value;
            panCantAccessAccount.Visible = !value;

            btnLogin.Visible = !value;
            btnCreateUser.Visible = !value;
            btnResetPassword.Visible = !value;
            btnSelectLibrary.Visible = !value;
            btnCreateLibrary.Visible = value;

            lblRequiredField.Visible = value;

            btnCreateLibrary.Focus();
            AcceptButton = btnCreateLibrary;
        }
    }

    public string Title
    {
        get
        {
            // Title is the window caption, stored in the form's Text.
            return Text;
        }

        set
        {
            Text = value;
        }
    }

    public ServerLoginModel ServerLoginData
    {
        get
        {
            return _serverLoginData;
        }

        set
        {
            // The DataChanged subscription is made before the bindings are rebuilt, so model
            // changes raised during binding are already relayed.
            _serverLoginData = value;
            _serverLoginData.DataChanged += serverLoginData_DataChanged;

            // WinForms throws if a second binding is added for a property that is already bound,
            // so the old bindings are cleared before binding to the new model.
            ClearAllBinding();
            AddAllBinding();

            // Set focus to the password or username text field
            if (_serverLoginData != null && !string.IsNullOrEmpty(_serverLoginData.Url))
            {
                // With a URL and a username filled, focus goes to the password box; with only a
                // URL, to the username box; with an empty URL, focus is left where it was.
                if (!string.IsNullOrEmpty(_serverLoginData.Username))
                {
                    txtPassword.Focus();
                }
                else
                {
                    txtUsername.Focus();
                }
            }
        }
    }

    public List<LibraryInfo> AvailableLibraries
    {
        get
        {
            // Returns null whenever the combo's DataSource is not a List<LibraryInfo>, including
            // before any list has been assigned.
            return cbxLibrary.DataSource as List<LibraryInfo>;
        }

        set
        {
            // The SelectedValue binding is dropped before DataSource changes. DisplayMember and
            // ValueMember are set first, so items show DisplayName and SelectedValue yields Path.
            cbxLibrary.DataBindings.Clear();
            cbxLibrary.DisplayMember = "DisplayName";
            cbxLibrary.ValueMember = "Path";
            cbxLibrary.DataSource = value;
            // Without a model there is nothing to bind yet; AddAllBinding adds the Library binding
            // when ServerLoginData is assigned later.
            if (_serverLoginData != null)
            {
                cbxLibrary.DataBindings.Add("SelectedValue", _serverLoginData, "Library", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
    }

    public void CloseServerLogin()
    {
        // The flag is set before Close so that View_FormClosing lets this close through instead of
        // vetoing it.
        _handleClose = true;
        // A result already set is kept, for example Cancel from btnCancel or OK from Select
        // Library and Create Library, since those buttons carry DialogResult values. Only None is
        // replaced with OK.
        DialogResult = DialogResult == DialogResult.None ? DialogResult.OK : DialogResult;
        Close();
    }

    public ServerLoginHelpPresenter ShowServerLoginHelp()
    {
        // Delegates to the NavigationManager singleton, passing this form, and returns the help
        // presenter it creates.
        return NavigationManager.Instance.ShowServerLoginHelp(this);
    }

    #endregion

    #region Private Methods

    protected void OnServerLogin_DataChanged(object sender, EventArgs e)
    {
        // Each raiser checks for null so that an event with no subscribers is skipped instead of
        // throwing.
        if (ServerLogin_DataChanged != null)
        {
            ServerLogin_DataChanged(sender, e);
        }
    }

    protected void OnOk_Clicked(object sender, EventArgs e)
    {
        if (Ok_Clicked != null)
        {
            Ok_Clicked(sender, e);
        }
    }

    protected void OnSelectLibrary_Clicked(object sender, EventArgs e)
    {
        if (SelectLibrary_Clicked != null)
        {
            SelectLibrary_Clicked(sender, e);
        }
    }

    protected void OnRefreshAvailableLibraries_Clicked(object sender, EventArgs e)
    {
        if (RefreshAvailableLibraries_Clicked != null)
        {
            RefreshAvailableLibraries_Clicked(sender, e);
        }
    }

    protected void OnCreateLibrary_Clicked(object sender, EventArgs e)
    {
        if (CreateLibrary_Clicked != null)
        {
            CreateLibrary_Clicked(sender, e);
        }
    }

    protected void OnRegister_Clicked(object sender, EventArgs e)
    {
        if (Register_Clicked != null)
        {
            Register_Clicked(sender, e);
        }
    }

    protected void OnCannotAccessAccount_Clicked(object sender, EventArgs e)
    {
        if (CannotAccessAccount_Clicked != null)
        {
            CannotAccessAccount_Clicked(sender, e);
        }
    }

    protected void OnCreateUser_Clicked(object sender, EventArgs e)
    {
        if (CreateUser_Clicked != null)
        {
            CreateUser_Clicked(sender, e);
        }
    }

    protected void OnResetPassword_Clicked(object sender, EventArgs e)
    {
        if (ResetPassword_Clicked != null)
        {
            ResetPassword_Clicked(sender, e);
        }
    }

    protected void OnOnlineHelp_Clicked(object sender, EventArgs e)
    {
        if (OnlineHelp_Clicked != null)
        {
            OnlineHelp_Clicked(sender, e);
        }
    }

    protected void OnCancel_Clicked(object sender, EventArgs e)
    {
        if (Cancel_Clicked != null)
        {
            Cancel_Clicked(sender, e);
        }
    }

    private void ClearAllBinding()
    {
        // Clears exactly the controls that AddAllBinding binds, so the two lists must be kept in
        // step.
        txtUrl.DataBindings.Clear();

        txtUsername.DataBindings.Clear();
        txtFirstName.DataBindings.Clear();
        txtLastName.DataBindings.Clear();
        txtOrganization.DataBindings.Clear();

        txtPassword.DataBindings.Clear();
        txtConfirmPassword.DataBindings.Clear();

        cbxLibrary.DataBindings.Clear();
        txtNewLibraryName.DataBindings.Clear();
        cxRememberMe.DataBindings.Clear();
    }

    private void AddAllBinding()
    {
        // The URL is written to the model only when txtUrl validates, normally on leaving the box.
        // Every other field pushes each keystroke or check change through OnPropertyChanged.
        // Formatting is off for all bindings.
        txtUrl.DataBindings.Add("Text", _serverLoginData, "Url", false, DataSourceUpdateMode.OnValidation);

        txtUsername.DataBindings.Add("Text", _serverLoginData, "Username", false, DataSourceUpdateMode.OnPropertyChanged);
        txtFirstName.DataBindings.Add("Text", _serverLoginData, "FirstName", false, DataSourceUpdateMode.OnPropertyChanged);
        txtLastName.DataBindings.Add("Text", _serverLoginData, "LastName", false, DataSourceUpdateMode.OnPropertyChanged);
        txtOrganization.DataBindings.Add("Text", _serverLoginData, "Organization", false, DataSourceUpdateMode.OnPropertyChanged);

        txtPassword.DataBindings.Add("Text", _serverLoginData, "Password", false, DataSourceUpdateMode.OnPropertyChanged);
        txtConfirmPassword.DataBindings.Add("Text", _serverLoginData, "ConfirmPassword", false, DataSourceUpdateMode.OnPropertyChanged);

        cbxLibrary.DataBindings.Add("SelectedValue", _serverLoginData, "Library", false, DataSourceUpdateMode.OnPropertyChanged);
        txtNewLibraryName.DataBindings.Add("Text", _serverLoginData, "NewLibraryName", false, DataSourceUpdateMode.OnPropertyChanged);

        // The remember-me binding names its model property through ServerLoginModel's constant
        // rather than a literal.
        cxRememberMe.DataBindings.Add("Checked", _serverLoginData, ServerLoginModel.PROPERTY_REMEMBER_ME, false, DataSourceUpdateMode.OnPropertyChanged);
    }

    #endregion

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        // Any exception thrown while unregistering the presenter or disposing, including one from
        // base.Dispose, is caught and dropped.
        try
        {
            if (disposing)
            {
                // The presenter is unregistered from the view before the components are released.
                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        catch
        {
        }
    }

    #endregion

    #region Windows Forms Designer generated code

    ///<summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerLogin));
        lblPassword = new Label();
        txtUsername = new TextBox();
        lblUsername = new Label();
        txtUrl = new TextBox();
        lblUrl = new Label();
        btnLogin = new Button();
        txtPassword = new TextBox();
        lblLibrary = new Label();
        cbxLibrary = new ComboBox();
        btnSelectLibrary = new Button();
        btnCantAccessAccount = new LinkLabel();
        panTop = new Panel();
        panUrl = new Panel();
        panSelectLibrary = new Panel();
        btnRefreshAvailableLibraries = new PictureBox();
        labelMultipleLibraries = new Label();
        panUsername = new Panel();
        panPassword = new Panel();
        panMenu = new Panel();
        lblRequiredField = new Label();
        btnResetPassword = new Button();
        btnCreateUser = new Button();
        btnCancel = new Button();
        btnCreateLibrary = new Button();
        btnRegister = new LinkLabel();
        lblRegister = new Label();
        panProblem = new Panel();
        panNewLibrary = new Panel();
        txtNewLibraryName = new TextBox();
        labelNewLibraryName = new Label();
        lblNewLibraryName = new Label();
        panConfirmPassword = new Panel();
        txtConfirmPassword = new TextBox();
        lblConfirmPassword = new Label();
        panCantAccessAccount = new Panel();
        btnOnlineHelp = new LinkLabel();
        lblCantAccessAccount1 = new Label();
        panUserInfo = new Panel();
        txtOrganization = new TextBox();
        lblOrganization = new Label();
        txtLastName = new TextBox();
        lblLastName = new Label();
        txtFirstName = new TextBox();
        lblFirstName = new Label();
        panRememberMe = new Panel();
        cxRememberMe = new CheckBox();
        flpActions = new FlowLayoutPanel();
        panUrl.SuspendLayout();
        panSelectLibrary.SuspendLayout();
        ((ISupportInitialize)(btnRefreshAvailableLibraries)).BeginInit();
        panUsername.SuspendLayout();
        panPassword.SuspendLayout();
        panMenu.SuspendLayout();
        panProblem.SuspendLayout();
        panNewLibrary.SuspendLayout();
        panConfirmPassword.SuspendLayout();
        panCantAccessAccount.SuspendLayout();
        panUserInfo.SuspendLayout();
        panRememberMe.SuspendLayout();
        flpActions.SuspendLayout();
        SuspendLayout();
        // 
        // lblPassword
        // 
        resources.ApplyResources(lblPassword, "lblPassword");
        lblPassword.Name = "lblPassword";
        // 
        // txtUsername
        // 
        resources.ApplyResources(txtUsername, "txtUsername");
        txtUsername.Name = "txtUsername";
        // 
        // lblUsername
        // 
        resources.ApplyResources(lblUsername, "lblUsername");
        lblUsername.Name = "lblUsername";
        // 
        // txtUrl
        // 
        resources.ApplyResources(txtUrl, "txtUrl");
        txtUrl.Name = "txtUrl";
        // 
        // lblUrl
        // 
        resources.ApplyResources(lblUrl, "lblUrl");
        lblUrl.Name = "lblUrl";
        // 
        // btnLogin
        // 
        resources.ApplyResources(btnLogin, "btnLogin");
        btnLogin.BackColor = System.Drawing.Color.Transparent;
        btnLogin.ButtonStyle = ButtonStyle.Highlight;
        btnLogin.FlatAppearance.BorderColor = System.Drawing.Color.White;
        btnLogin.FlatAppearance.BorderSize = 0;
        btnLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
        btnLogin.ForeColor = System.Drawing.Color.White;
        btnLogin.Name = "btnLogin";
        btnLogin.UseVisualStyleBackColor = true;
        btnLogin.Click += btnOk_Click;
        // 
        // txtPassword
        // 
        resources.ApplyResources(txtPassword, "txtPassword");
        txtPassword.Name = "txtPassword";
        // 
        // lblLibrary
        // 
        resources.ApplyResources(lblLibrary, "lblLibrary");
        lblLibrary.Name = "lblLibrary";
        // 
        // cbxLibrary
        // 
        resources.ApplyResources(cbxLibrary, "cbxLibrary");
        cbxLibrary.DropDownStyle = ComboBoxStyle.DropDownList;
        cbxLibrary.FormattingEnabled = true;
        cbxLibrary.Name = "cbxLibrary";
        // 
        // btnSelectLibrary
        // 
        resources.ApplyResources(btnSelectLibrary, "btnSelectLibrary");
        btnSelectLibrary.BackColor = System.Drawing.Color.Transparent;
        btnSelectLibrary.ButtonStyle = ButtonStyle.Highlight;
        btnSelectLibrary.DialogResult = DialogResult.OK;
        btnSelectLibrary.FlatAppearance.BorderColor = System.Drawing.Color.White;
        btnSelectLibrary.FlatAppearance.BorderSize = 0;
        btnSelectLibrary.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
        btnSelectLibrary.ForeColor = System.Drawing.Color.White;
        btnSelectLibrary.Name = "btnSelectLibrary";
        btnSelectLibrary.UseVisualStyleBackColor = true;
        btnSelectLibrary.Click += btnSelectLibrary_Click;
        // 
        // btnCantAccessAccount
        // 
        resources.ApplyResources(btnCantAccessAccount, "btnCantAccessAccount");
        btnCantAccessAccount.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
        btnCantAccessAccount.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
        btnCantAccessAccount.LinkBehavior = LinkBehavior.HoverUnderline;
        btnCantAccessAccount.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
        btnCantAccessAccount.Name = "btnCantAccessAccount";
        btnCantAccessAccount.TabStop = true;
        btnCantAccessAccount.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
        btnCantAccessAccount.LinkClicked += btnCantAccessAccount_LinkClicked;
        // 
        // panTop
        // 
        resources.ApplyResources(panTop, "panTop");
        panTop.Name = "panTop";
        // 
        // panUrl
        // 
        resources.ApplyResources(panUrl, "panUrl");
        panUrl.Controls.Add(txtUrl);
        panUrl.Controls.Add(lblUrl);
        panUrl.Name = "panUrl";
        // 
        // panSelectLibrary
        // 
        resources.ApplyResources(panSelectLibrary, "panSelectLibrary");
        panSelectLibrary.Controls.Add(btnRefreshAvailableLibraries);
        panSelectLibrary.Controls.Add(labelMultipleLibraries);
        panSelectLibrary.Controls.Add(cbxLibrary);
        panSelectLibrary.Controls.Add(lblLibrary);
        panSelectLibrary.Name = "panSelectLibrary";
        // 
        // btnRefreshAvailableLibraries
        // 
        resources.ApplyResources(btnRefreshAvailableLibraries, "btnRefreshAvailableLibraries");
        btnRefreshAvailableLibraries.Cursor = Cursors.Hand;
        btnRefreshAvailableLibraries.Image = global::Almevan.Shared.UI.Properties.Resources.Refresh;
        btnRefreshAvailableLibraries.Name = "btnRefreshAvailableLibraries";
        btnRefreshAvailableLibraries.TabStop = false;
        btnRefreshAvailableLibraries.Click += btnRefreshAvailableLibraries_Click;
        // 
        // labelMultipleLibraries
        // 
        resources.ApplyResources(labelMultipleLibraries, "labelMultipleLibraries");
        labelMultipleLibraries.Name = "labelMultipleLibraries";
        // 
        // panUsername
        // 
        resources.ApplyResources(panUsername, "panUsername");
        panUsername.Controls.Add(txtUsername);
        panUsername.Controls.Add(lblUsername);
        panUsername.Name = "panUsername";
        // 
        // panPassword
        // 
        resources.ApplyResources(panPassword, "panPassword");
        panPassword.Controls.Add(txtPassword);
        panPassword.Controls.Add(lblPassword);
        panPassword.Name = "panPassword";
        // 
        // panMenu
        // 
        resources.ApplyResources(panMenu, "panMenu");
        panMenu.Controls.Add(flpActions);
        panMenu.Controls.Add(lblRequiredField);
        panMenu.Name = "panMenu";
        // 
        // lblRequiredField
        // 
        resources.ApplyResources(lblRequiredField, "lblRequiredField");
        lblRequiredField.ForeColor = System.Drawing.Color.FromArgb(101, 98, 71);
        lblRequiredField.Name = "lblRequiredField";
        // 
        // btnResetPassword
        // 
        resources.ApplyResources(btnResetPassword, "btnResetPassword");
        btnResetPassword.BackColor = System.Drawing.Color.Transparent;
        btnResetPassword.ButtonStyle = ButtonStyle.Highlight;
        btnResetPassword.FlatAppearance.BorderColor = System.Drawing.Color.White;
        btnResetPassword.FlatAppearance.BorderSize = 0;
        btnResetPassword.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
        btnResetPassword.ForeColor = System.Drawing.Color.White;
        btnResetPassword.Name = "btnResetPassword";
        btnResetPassword.UseVisualStyleBackColor = true;
        btnResetPassword.Click += btnResetPassword_Click;
        // 
        // btnCreateUser
        // 
        resources.ApplyResources(btnCreateUser, "btnCreateUser");
        btnCreateUser.BackColor = System.Drawing.Color.Transparent;
        btnCreateUser.ButtonStyle = ButtonStyle.Highlight;
        btnCreateUser.FlatAppearance.BorderColor = System.Drawing.Color.White;
        btnCreateUser.FlatAppearance.BorderSize = 0;
        btnCreateUser.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
        btnCreateUser.ForeColor = System.Drawing.Color.White;
        btnCreateUser.Name = "btnCreateUser";
        btnCreateUser.UseVisualStyleBackColor = true;
        btnCreateUser.Click += btnCreateUser_Click;
        // 
        // btnCancel
        // 
        resources.ApplyResources(btnCancel, "btnCancel");
        btnCancel.BackColor = System.Drawing.Color.Transparent;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.White;
        btnCancel.FlatAppearance.BorderSize = 0;
        btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
        btnCancel.ForeColor = System.Drawing.Color.White;
        btnCancel.Name = "btnCancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += btnCancel_Click;
        // 
        // btnCreateLibrary
        // 
        resources.ApplyResources(btnCreateLibrary, "btnCreateLibrary");
        btnCreateLibrary.BackColor = System.Drawing.Color.Transparent;
        btnCreateLibrary.ButtonStyle = ButtonStyle.Highlight;
        btnCreateLibrary.DialogResult = DialogResult.OK;
        btnCreateLibrary.FlatAppearance.BorderColor = System.Drawing.Color.White;
        btnCreateLibrary.FlatAppearance.BorderSize = 0;
        btnCreateLibrary.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
        btnCreateLibrary.ForeColor = System.Drawing.Color.White;
        btnCreateLibrary.Name = "btnCreateLibrary";
        btnCreateLibrary.UseVisualStyleBackColor = true;
        btnCreateLibrary.Click += btnCreateLibrary_Click;
        // 
        // btnRegister
        // 
        resources.ApplyResources(btnRegister, "btnRegister");
        btnRegister.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
        btnRegister.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
        btnRegister.LinkBehavior = LinkBehavior.HoverUnderline;
        btnRegister.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
        btnRegister.Name = "btnRegister";
        btnRegister.TabStop = true;
        btnRegister.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
        btnRegister.LinkClicked += btnRegister_LinkClicked;
        // 
        // lblRegister
        // 
        resources.ApplyResources(lblRegister, "lblRegister");
        lblRegister.Name = "lblRegister";
        // 
        // panProblem
        // 
        resources.ApplyResources(panProblem, "panProblem");
        panProblem.Controls.Add(lblRegister);
        panProblem.Controls.Add(btnRegister);
        panProblem.Controls.Add(btnCantAccessAccount);
        panProblem.Name = "panProblem";
        // 
        // panNewLibrary
        // 
        resources.ApplyResources(panNewLibrary, "panNewLibrary");
        panNewLibrary.Controls.Add(txtNewLibraryName);
        panNewLibrary.Controls.Add(labelNewLibraryName);
        panNewLibrary.Controls.Add(lblNewLibraryName);
        panNewLibrary.Name = "panNewLibrary";
        // 
        // txtNewLibraryName
        // 
        resources.ApplyResources(txtNewLibraryName, "txtNewLibraryName");
        txtNewLibraryName.Name = "txtNewLibraryName";
        // 
        // labelNewLibraryName
        // 
        resources.ApplyResources(labelNewLibraryName, "labelNewLibraryName");
        labelNewLibraryName.Name = "labelNewLibraryName";
        // 
        // lblNewLibraryName
        // 
        resources.ApplyResources(lblNewLibraryName, "lblNewLibraryName");
        lblNewLibraryName.Name = "lblNewLibraryName";
        // 
        // panConfirmPassword
        // 
        resources.ApplyResources(panConfirmPassword, "panConfirmPassword");
        panConfirmPassword.Controls.Add(txtConfirmPassword);
        panConfirmPassword.Controls.Add(lblConfirmPassword);
        panConfirmPassword.Name = "panConfirmPassword";
        // 
        // txtConfirmPassword
        // 
        resources.ApplyResources(txtConfirmPassword, "txtConfirmPassword");
        txtConfirmPassword.Name = "txtConfirmPassword";
        // 
        // lblConfirmPassword
        // 
        resources.ApplyResources(lblConfirmPassword, "lblConfirmPassword");
        lblConfirmPassword.Name = "lblConfirmPassword";
        // 
        // panCantAccessAccount
        // 
        resources.ApplyResources(panCantAccessAccount, "panCantAccessAccount");
        panCantAccessAccount.Controls.Add(btnOnlineHelp);
        panCantAccessAccount.Controls.Add(lblCantAccessAccount1);
        panCantAccessAccount.Name = "panCantAccessAccount";
        // 
        // btnOnlineHelp
        // 
        resources.ApplyResources(btnOnlineHelp, "btnOnlineHelp");
        btnOnlineHelp.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
        btnOnlineHelp.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
        btnOnlineHelp.LinkBehavior = LinkBehavior.HoverUnderline;
        btnOnlineHelp.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
        btnOnlineHelp.Name = "btnOnlineHelp";
        btnOnlineHelp.TabStop = true;
        btnOnlineHelp.UseCompatibleTextRendering = true;
        btnOnlineHelp.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
        btnOnlineHelp.LinkClicked += btnOnlineHelp_LinkClicked;
        // 
        // lblCantAccessAccount1
        // 
        resources.ApplyResources(lblCantAccessAccount1, "lblCantAccessAccount1");
        lblCantAccessAccount1.Name = "lblCantAccessAccount1";
        // 
        // panUserInfo
        // 
        resources.ApplyResources(panUserInfo, "panUserInfo");
        panUserInfo.Controls.Add(txtOrganization);
        panUserInfo.Controls.Add(lblOrganization);
        panUserInfo.Controls.Add(txtLastName);
        panUserInfo.Controls.Add(lblLastName);
        panUserInfo.Controls.Add(txtFirstName);
        panUserInfo.Controls.Add(lblFirstName);
        panUserInfo.Name = "panUserInfo";
        // 
        // txtOrganization
        // 
        resources.ApplyResources(txtOrganization, "txtOrganization");
        txtOrganization.Name = "txtOrganization";
        // 
        // lblOrganization
        // 
        resources.ApplyResources(lblOrganization, "lblOrganization");
        lblOrganization.Name = "lblOrganization";
        // 
        // txtLastName
        // 
        resources.ApplyResources(txtLastName, "txtLastName");
        txtLastName.Name = "txtLastName";
        // 
        // lblLastName
        // 
        resources.ApplyResources(lblLastName, "lblLastName");
        lblLastName.Name = "lblLastName";
        // 
        // txtFirstName
        // 
        resources.ApplyResources(txtFirstName, "txtFirstName");
        txtFirstName.Name = "txtFirstName";
        // 
        // lblFirstName
        // 
        resources.ApplyResources(lblFirstName, "lblFirstName");
        lblFirstName.Name = "lblFirstName";
        // 
        // panRememberMe
        // 
        panRememberMe.Controls.Add(cxRememberMe);
        resources.ApplyResources(panRememberMe, "panRememberMe");
        panRememberMe.Name = "panRememberMe";
        // 
        // cxRememberMe
        // 
        resources.ApplyResources(cxRememberMe, "cxRememberMe");
        cxRememberMe.Name = "cxRememberMe";
        cxRememberMe.UseVisualStyleBackColor = true;
        // 
        // flpActions
        // 
        resources.ApplyResources(flpActions, "flpActions");
        flpActions.Controls.Add(btnCreateLibrary);
        flpActions.Controls.Add(btnResetPassword);
        flpActions.Controls.Add(btnSelectLibrary);
        flpActions.Controls.Add(btnLogin);
        flpActions.Controls.Add(btnCreateUser);
        flpActions.Controls.Add(btnCancel);
        flpActions.Name = "flpActions";
        // 
        // ServerLogin
        // 
        AcceptButton = btnLogin;
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = System.Drawing.Color.White;
        CancelButton = btnCancel;
        Controls.Add(panMenu);
        Controls.Add(panNewLibrary);
        Controls.Add(panRememberMe);
        Controls.Add(panConfirmPassword);
        Controls.Add(panProblem);
        Controls.Add(panPassword);
        Controls.Add(panUserInfo);
        Controls.Add(panUsername);
        Controls.Add(panSelectLibrary);
        Controls.Add(panUrl);
        Controls.Add(panCantAccessAccount);
        Controls.Add(panTop);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ServerLogin";
        panUrl.ResumeLayout(false);
        panUrl.PerformLayout();
        panSelectLibrary.ResumeLayout(false);
        panSelectLibrary.PerformLayout();
        ((ISupportInitialize)(btnRefreshAvailableLibraries)).EndInit();
        panUsername.ResumeLayout(false);
        panUsername.PerformLayout();
        panPassword.ResumeLayout(false);
        panPassword.PerformLayout();
        panMenu.ResumeLayout(false);
        panMenu.PerformLayout();
        panProblem.ResumeLayout(false);
        panProblem.PerformLayout();
        panNewLibrary.ResumeLayout(false);
        panNewLibrary.PerformLayout();
        panConfirmPassword.ResumeLayout(false);
        panConfirmPassword.PerformLayout();
        panCantAccessAccount.ResumeLayout(false);
        panCantAccessAccount.PerformLayout();
        panUserInfo.ResumeLayout(false);
        panUserInfo.PerformLayout();
        panRememberMe.ResumeLayout(false);
        panRememberMe.PerformLayout();
        flpActions.ResumeLayout(false);
        ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// The explicit interface method forwards to Form.Show, which opens the form modelessly.
    /// </summary>
    void IBaseView.Show()
    {
        base.Show();
    }

    #region Fields
    private Label lblPassword;
    private TextBox txtUsername;
    private Label lblUsername;
    private TextBox txtUrl;
    private Label lblUrl;
    private Button btnLogin;
    private TextBox txtPassword;
    private Label lblLibrary;
    /// <summary>
    /// Its DataSource is the library list from AvailableLibraries, and its SelectedValue (a library
    /// Path) is bound to the model's Library.
    /// </summary>
    private ComboBox cbxLibrary;
    private Button btnSelectLibrary;
    private LinkLabel btnCantAccessAccount;
    private Panel panTop;
    private Panel panUrl;
    private Panel panSelectLibrary;
    private Panel panUsername;
    private Panel panPassword;
    private Panel panMenu;
    private Panel panProblem;
    private Label labelMultipleLibraries;
    private Panel panNewLibrary;
    private Label labelNewLibraryName;
    private Label lblNewLibraryName;
    private TextBox txtNewLibraryName;
    private Button btnCreateLibrary;
    private Button btnCancel;
    private Label lblRegister;
    private LinkLabel btnRegister;
    private Button btnCreateUser;
    private Panel panConfirmPassword;
    private TextBox txtConfirmPassword;
    private Label lblConfirmPassword;
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// A PictureBox used as a clickable refresh button; it is kept out of the tab order.
    /// </summary>
    private PictureBox btnRefreshAvailableLibraries;
    private Panel panCantAccessAccount;
    private Label lblCantAccessAccount1;
    private LinkLabel btnOnlineHelp;
    private Button btnResetPassword;
    /// <summary>
    /// Holds the first name, last name and organization fields; its visibility is driven by
    /// UserInfoEnabled and by the section setters.
    /// </summary>
    private Panel panUserInfo;
    private TextBox txtLastName;
    private Label lblLastName;
    private TextBox txtFirstName;
    private Label lblFirstName;
    private TextBox txtOrganization;
    private Label lblOrganization;
    private Label lblRequiredField;
    private Panel panRememberMe;
    private CheckBox cxRememberMe;
    /// <summary>
    /// Holds all six action buttons, so hiding buttons for a mode lets the remaining ones flow
    /// together.
    /// </summary>
    private FlowLayoutPanel flpActions;
    #endregion
}
}
