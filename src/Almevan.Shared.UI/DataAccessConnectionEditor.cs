/*
 * A form that acts as the view for a presenter editing a list of data access connections. The grid
 * shows the editor model's entries. The presenter places one connection in
 * SelectedDataAccessConnectionInformation, and that rebinds the name, type, database and query
 * controls to it. Every property change on that connection is passed back as an event. Clicks on
 * the buttons, links and context menu are turned into events that the presenter handles. The view
 * registers with the presenter on the first idle after loading and unregisters when disposed, and
 * connector-specific editors are placed in a panel through AddConnectionControl.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Almevan.Connectors.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.UI.Resources;
using System.ComponentModel;
using System.Data.SqlClient;
using Almevan.Shared.Util;
using Almevan.Shared.UI;
using Almevan.Connectors;
using System.Drawing;

#endregion

namespace Almevan.Shared.UI
{
  /// <summary>
  /// Clicks, selection and model changes leave this class through the events below, each raised by
  /// its matching On method.
  /// </summary>
  public class DataAccessConnectionEditor : BaseForm, IDataAccessConnectionEditorView, IDataAccessConnectionEditor
  {
    #region Events
    /// <summary>
    /// Raised for each property change of the connection held in
    /// SelectedDataAccessConnectionInformation, with that model as the sender.
    /// </summary>
    public event EventHandler<PropertyChangedEventArgs> DataAccessConnection_PropertyChanged;
    public event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;
    public event EventHandler<EventArgs> New_Clicked;
    public event EventHandler<EventArgs> Delete_Clicked;
    public event EventHandler<EventArgs> Ok_Clicked;
    public event EventHandler<EventArgs> Cancel_Clicked;
    public event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;
    public event EventHandler<EventArgs> OpenQueryBuilder_Clicked;
    public event EventHandler<EventArgs> Form_Closed;
    #endregion

    #region Delegates
    #endregion

    #region Private Fields
    /// <summary>
    /// Set by the constructor, registered in View_Load and unregistered in Dispose.
    /// </summary>
    DataAccessConnectionEditorPresenter _presenter;
    DataAccessConnectionEditorModel _dataAccessConnectionEditorData;
    /// <summary>
    /// The connection that the detail controls are bound to. It is kept apart from the grid's
    /// current row and is the only model whose PropertyChanged this form subscribes to.
    /// </summary>
    DataAccessConnectionModel _selectedDataAccessConnection;
    #endregion

    #region Properties
    public bool NewEnabled
    {
      set
      {
        btnNew.Enabled = value;
        ctxDataAccessConnectionNew.Enabled = value;
      }
    }
    /// <summary>
    /// Write-only. When false, the menu item and its separator are hidden rather than disabled, so
    /// the context menu then shows only the new item.
    /// </summary>
    public bool DeleteEnabled
    {
      set
      {
        btnDelete.Enabled = value;
        ctxDataAccessConnectionDelete.Visible = value;
        sprDataAccessConnectionContext1.Visible = value;
      }
    }
    #endregion

    #region UI Model
    public DataAccessConnectionEditorModel DataAccessConnectionEditorData
    {
      get
      {
        return _dataAccessConnectionEditorData;
      }
      set
      {
        _dataAccessConnectionEditorData = value;
        // A new BindingSource wraps Entries on every set. A null model throws here, because
        // Entries is read from it.
        this.grdDataAccessConnection.DataSource = new BindingSource() { DataSource = _dataAccessConnectionEditorData.Entries };
      }
    }
    /// <summary>
    /// Reads and writes the grid's current row. This is separate from
    /// SelectedDataAccessConnectionInformation, which alone drives the detail controls.
    /// </summary>
    public DataAccessConnectionModel SelectedDataAccessConnection
    {
      get
      {
        return grdDataAccessConnection.GetCurrentDataBoundItem() as DataAccessConnectionModel;
      }
      set
      {
        grdDataAccessConnection.SetCurrentDataboundItem(value);
      }
    }
    public DataAccessConnectionModel SelectedDataAccessConnectionInformation
    {
      get
      {
        return _selectedDataAccessConnection;
      }
      set
      {
        // Unsubscribe from the old connection first, so a connection that is no longer shown stops
        // raising events. Setting the same object again unsubscribes and then resubscribes, so it
        // ends with one handler, not two.
        if (_selectedDataAccessConnection != null)
        {
          _selectedDataAccessConnection.PropertyChanged -= DataAccessConnectionModel_PropertyChanged;
        }

        _selectedDataAccessConnection = value;
        // Rebinding runs before the new subscription, so changes made while bindings are being
        // built are not relayed.
        ResetAllBinding();

        if (_selectedDataAccessConnection != null)
        {
          _selectedDataAccessConnection.PropertyChanged += DataAccessConnectionModel_PropertyChanged;
        }
      }
    }
    public List<DatabaseConnection> DatabaseConnections
    {
      get
      {
        return cbxDatabaseConnection.DataSource as List<DatabaseConnection>;
      }
      set
      {
        // The box shows the database the connection holds, not the first of the new list: its bindings are made again
        ClearAllBinding();
        // Both members are Name, so SelectedValue is the connection's name string. That is the
        // value bound to DatabaseConnectionName in ResetAllBinding.
        cbxDatabaseConnection.DisplayMember = "Name";
        cbxDatabaseConnection.ValueMember = "Name";
        cbxDatabaseConnection.DataSource = value;
        ResetAllBinding();
      }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Only stores the presenter. Registration waits until the form has loaded.
    /// </summary>
    public DataAccessConnectionEditor(DataAccessConnectionEditorPresenter presenter)
    {
      _presenter = presenter;

      InitializeComponent();
      this.FormClosed += new FormClosedEventHandler(View_FormClosed);
    }
    #endregion

    #region Overridden Methods
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // Application.Idle fires once the message queue is empty, so RegisterView runs after OnLoad
      // has returned and pending messages have been processed.
      Application.Idle += new EventHandler(View_Load);
    }
    #endregion

    #region Private Event Handlers
    void View_Load(object sender, EventArgs e)
    {
      // Idle fires again and again. Removing the handler first makes the setup below run only
      // once.
      Application.Idle -= this.View_Load;

      ctxDataAccessConnectionContext.RenderMode = ToolStripRenderMode.Professional;
      ctxDataAccessConnectionContext.Renderer = MenuRenderer.Instance;

      _presenter.RegisterView(this, Resources.Resource.ResourceManager);
    }
    void View_FormClosed(object sender, FormClosedEventArgs e)
    {
      OnForm_Closed(sender, e);
    }
    /// <summary>
    /// The sender passed on is the connection model itself, not this form.
    /// </summary>
    void DataAccessConnectionModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      OnDataAccessConnection_PropertyChanged(sender, e);
    }
    void grdDataAccessConnection_RowSelectionChanged(object sender, Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs e)
    {
      OnDataAccessConnection_SelectionChanged(sender, e);
    }
    /// <summary>
    /// The context menu item and btnNew raise the same New_Clicked event, as the two Delete sources
    /// do.
    /// </summary>
    void ctxDataAccessConnectionNew_Click(object sender, EventArgs e)
    {
      OnNew_Clicked(sender, e);
    }
    void ctxDataAccessConnectionDelete_Click(object sender, EventArgs e)
    {
      OnDelete_Clicked(sender, e);
    }
    void btnNew_Click(object sender, EventArgs e)
    {
      OnNew_Clicked(sender, e);
    }
    void btnDelete_Click(object sender, EventArgs e)
    {
      OnDelete_Clicked(sender, e);
    }
    void btnOk_Click(object sender, EventArgs e)
    {
      OnOk_Clicked(sender, e);
    }
    void btnCancel_Click(object sender, EventArgs e)
    {
      OnCancel_Clicked(sender, e);
    }
    void btnOpenDatabaseConnectionEditor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      OnOpenDatabaseConnectionEditor_Clicked(sender, e);
    }
    void btnOpenQueryBuilder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      OnOpenQueryBuilder_Clicked(sender, e);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Key is shown and Value is stored. For example, a connector with DisplayName "Web Service"
    /// and Name "WebService" is listed as "Web Service", and picking it writes "WebService" into
    /// the model's Type through the SelectedValue binding.
    /// </summary>
    public void InitializeDisplay()
    {
      List<KeyValuePair<string, string>> dataSource = new List<KeyValuePair<string, string>>();

      foreach (IDataAccessConnector connector in DataAccessUtil.GetDataAccessConnectors())
      {
        dataSource.Add(new KeyValuePair<string, string>(connector.DisplayName, connector.Name));
      }

      cbxType.DisplayMember = "Key";
      cbxType.ValueMember = "Value";
      cbxType.DataSource = dataSource;
    }
    /// <summary>
    /// Opens the child editor with this form as owner and returns the presenter that
    /// NavigationManager gives back.
    /// </summary>
    public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(DatabaseConnectionEditorModel data)
    {
      return NavigationManager.Instance.ShowDatabaseConnectionEditor(this, data);
    }
    public QueryBuilderPresenter ShowQueryBuilder(QueryBuilderModel data)
    {
      return NavigationManager.Instance.ShowQueryBuilder(this, data);
    }
    public void CloseDataAccessConnectionEditor()
    {
      this.Close();
    }
    /// <summary>
    /// A null control leaves the panel as it is. Any exception is dropped, leaving the panel as it
    /// stood when the exception occurred.
    /// </summary>
    public void AddConnectionControl(Control control)
    {
      try
      {
        if (control != null)
        {
          // The children are copied into a list first, because disposing a child removes it from
          // Controls, which would break enumeration of the live collection. Controls.Clear only
          // detaches controls, so they are disposed here.
          List<Control> listControls = CollectionUtil.GetListFromEnumerator<Control>(panConnectorDataAccessConnection.Controls.GetEnumerator());
          foreach (Control c in listControls)
            c.Dispose();

          control.Dock = DockStyle.Fill;
          panConnectorDataAccessConnection.Controls.Clear();
          panConnectorDataAccessConnection.Controls.Add(control);
        }
      }
      catch { }
    }
    #endregion

    #region Event Invokators
    /// <summary>
    /// Each On method raises its event only when a handler is attached, so an event with no
    /// subscribers is a no-op.
    /// </summary>
    protected void OnDataAccessConnection_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (DataAccessConnection_PropertyChanged != null)
      {
        DataAccessConnection_PropertyChanged(sender, e);
      }
    }
    protected void OnDataAccessConnection_SelectionChanged(object sender, EventArgs e)
    {
      if (DataAccessConnection_SelectionChanged != null)
      {
        DataAccessConnection_SelectionChanged(sender, e);
      }
    }
    protected void OnNew_Clicked(object sender, EventArgs e)
    {
      if (New_Clicked != null)
      {
        New_Clicked(sender, e);
      }
    }
    protected void OnDelete_Clicked(object sender, EventArgs e)
    {
      if (Delete_Clicked != null)
      {
        Delete_Clicked(sender, e);
      }
    }
    protected void OnOk_Clicked(object sender, EventArgs e)
    {
      if (Ok_Clicked != null)
      {
        Ok_Clicked(sender, e);
      }
    }
    protected void OnCancel_Clicked(object sender, EventArgs e)
    {
      if (Cancel_Clicked != null)
      {
        Cancel_Clicked(sender, e);
      }
    }
    protected void OnOpenDatabaseConnectionEditor_Clicked(object sender, EventArgs e)
    {
      if (OpenDatabaseConnectionEditor_Clicked != null)
      {
        OpenDatabaseConnectionEditor_Clicked(sender, e);
      }
    }
    protected void OnOpenQueryBuilder_Clicked(object sender, EventArgs e)
    {
      if (OpenQueryBuilder_Clicked != null)
      {
        OpenQueryBuilder_Clicked(sender, e);
      }
    }
    protected void OnForm_Closed(object sender, EventArgs e)
    {
      if (Form_Closed != null)
      {
        Form_Closed(sender, e);
      }
    }
    #endregion

    #region Private Methods
    void ClearAllBinding()
    {
      // Under Mono a binding cleared from its control still follows the control's events: it is first set to update nothing
      FormUtil.StopBindings(new Control[] { txtName, cbxType, panCustomDataAccessConnection, panConnectorDataAccessConnection, cbxDatabaseConnection, txtQuery });
      // Only bindings are removed. Enabled, ReadOnly and Visible values set directly in
      // ResetAllBinding stay as they were last set.
      this.txtName.DataBindings.Clear();
      this.cbxType.DataBindings.Clear();
      this.panCustomDataAccessConnection.DataBindings.Clear();
      this.panConnectorDataAccessConnection.DataBindings.Clear();
      this.cbxDatabaseConnection.DataBindings.Clear();
      this.txtQuery.DataBindings.Clear();
    }

    /// <summary>
    /// Clearing first keeps at most one binding per control property. Adding a second binding for
    /// the same property throws ArgumentException.
    /// </summary>
    void ResetAllBinding()
    {
      ClearAllBinding();
      
      // With no connection selected, both panels hide and no bindings are added.
      this.panGeneral.Visible = this.SelectedDataAccessConnectionInformation != null;
      this.panConfiguration.Visible = this.SelectedDataAccessConnectionInformation != null;

      if (this.SelectedDataAccessConnectionInformation != null)
      {
        // OnPropertyChanged writes to the model on each edit, so typing a name raises
        // PropertyChanged once per keystroke, which is relayed to the presenter.
        this.txtName.DataBindings.Add("Text", this.SelectedDataAccessConnectionInformation, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
        this.cbxType.DataBindings.Add("SelectedValue", this.SelectedDataAccessConnectionInformation, "Type", false, DataSourceUpdateMode.OnPropertyChanged);
        // Read-only state is copied once per rebinding, not bound, so a later change of IsReadOnly
        // shows only after the next rebinding.
        this.txtName.ReadOnly = SelectedDataAccessConnectionInformation.IsReadOnly;
        this.cbxType.Enabled = !SelectedDataAccessConnectionInformation.IsReadOnly;
        // Panel visibility is bound, so the panels follow the model's IsCustom and IsConnector
        // flags as those change.
        this.panCustomDataAccessConnection.DataBindings.Add("Visible", this.SelectedDataAccessConnectionInformation, "IsCustomDataAccessConnection", false, DataSourceUpdateMode.OnPropertyChanged);
        this.panConnectorDataAccessConnection.DataBindings.Add("Visible", this.SelectedDataAccessConnectionInformation, "IsConnectorDataAccessConnection", false, DataSourceUpdateMode.OnPropertyChanged);

        // Whether the database and query get bound is decided from the flag at the moment of
        // binding.
        if (SelectedDataAccessConnectionInformation.IsCustomDataAccessConnection)
        {
          // With no item selected, null rather than DBNull is written to DatabaseConnectionName.
          this.cbxDatabaseConnection.DataBindings.Add(new Binding("SelectedValue", this.SelectedDataAccessConnectionInformation, "DatabaseConnectionName", false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
          this.txtQuery.DataBindings.Add("Text", this.SelectedDataAccessConnectionInformation, "Query", false, DataSourceUpdateMode.OnPropertyChanged);
          this.cbxDatabaseConnection.Enabled = !SelectedDataAccessConnectionInformation.IsReadOnly;
          this.txtQuery.ReadOnly = SelectedDataAccessConnectionInformation.IsReadOnly;
        }
      }
    }

    /// <summary>
    /// Unhooks handlers, bindings and the model subscription, and unregisters from the presenter,
    /// before the base form is disposed. Any exception is dropped.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (disposing)
        {
          // Events Subscription
          FormClosed -= View_FormClosed;
          grdDataAccessConnection.RowSelectionChanged -= grdDataAccessConnection_RowSelectionChanged;
          ctxDataAccessConnectionNew.Click -= ctxDataAccessConnectionNew_Click;
          ctxDataAccessConnectionDelete.Click -= ctxDataAccessConnectionDelete_Click;
          btnNew.Click -= btnNew_Click;
          btnDelete.Click -= btnDelete_Click;
          btnOk.Click -= btnOk_Click;
          btnCancel.Click -= btnCancel_Click;
          btnOpenDatabaseConnectionEditor.LinkClicked -= btnOpenDatabaseConnectionEditor_LinkClicked;
          btnOpenQueryBuilder.LinkClicked -= btnOpenQueryBuilder_LinkClicked;

          // Bindings are cleared before unregistering, so the presenter is no longer reached
          // through them.
          ClearAllBinding();

          if (SelectedDataAccessConnectionInformation != null)
          {
            SelectedDataAccessConnectionInformation.PropertyChanged -= DataAccessConnectionModel_PropertyChanged;
          }

          if (_presenter != null) 
          { 
            _presenter.UnregisterView(); 
          }

          if (components != null) 
          { 
            components.Dispose(); 
          }
        }

        // Runs for both disposing values. Only the managed cleanup above depends on disposing
        // being true.
        base.Dispose(disposing);
      }
      catch { }
    }

    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Owns the context menu created in InitializeComponent and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Button btnOk;
    private Button btnCancel;
    private System.Windows.Forms.ContextMenuStrip ctxDataAccessConnectionContext;
    private System.Windows.Forms.ToolStripMenuItem ctxDataAccessConnectionNew;
    private System.Windows.Forms.ToolStripMenuItem ctxDataAccessConnectionDelete;
    private System.Windows.Forms.ToolStripSeparator sprDataAccessConnectionContext1;
    private TabControl tabDetail;
    private TabPage tabDetailConfiguration;
    private TabControl tabDataAccessConnection;
    private TabPage tabDataAccessConnectionPage;
    private Button btnNew;
    private Button btnDelete;
    private System.Windows.Forms.TextBox txtName;
    private System.Windows.Forms.Label lblName;
    private CxComboBox cbxType;
    private System.Windows.Forms.Label lblType;
    private System.Windows.Forms.Panel panConfiguration;
    private System.Windows.Forms.Panel panCustomDataAccessConnection;
    private System.Windows.Forms.Label lblDatabaseConnection;
    private LinkLabel btnOpenDatabaseConnectionEditor;
    private CxComboBox cbxDatabaseConnection;
    private LinkLabel btnOpenQueryBuilder;
    private System.Windows.Forms.TextBox txtQuery;
    private System.Windows.Forms.Label lblQuery;
    private System.Windows.Forms.Panel panConnectorDataAccessConnection;
    private System.Windows.Forms.Panel panGeneral;
    private CxGridView grdDataAccessConnection;

    /// <summary>
    /// Lays out the connection list tab on the left and the detail tab on the right. In the detail
    /// tab, the general panel sits above the configuration panel. Inside it, the custom panel docks
    /// to the top and the connector panel fills the rest. New and Delete sit bottom left, OK and
    /// Cancel bottom right, and btnCancel is the form's CancelButton.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataAccessConnectionEditor));
      this.btnOk = new Button();
      this.btnCancel = new Button();
      this.ctxDataAccessConnectionContext = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.ctxDataAccessConnectionNew = new System.Windows.Forms.ToolStripMenuItem();
      this.sprDataAccessConnectionContext1 = new System.Windows.Forms.ToolStripSeparator();
      this.ctxDataAccessConnectionDelete = new System.Windows.Forms.ToolStripMenuItem();
      this.tabDetail = new TabControl();
      this.tabDetailConfiguration = new TabPage();
      this.panConfiguration = new System.Windows.Forms.Panel();
      this.panConnectorDataAccessConnection = new System.Windows.Forms.Panel();
      this.panCustomDataAccessConnection = new System.Windows.Forms.Panel();
      this.btnOpenQueryBuilder = new LinkLabel();
      this.txtQuery = new System.Windows.Forms.TextBox();
      this.lblQuery = new System.Windows.Forms.Label();
      this.btnOpenDatabaseConnectionEditor = new LinkLabel();
      this.cbxDatabaseConnection = new CxComboBox();
      this.lblDatabaseConnection = new System.Windows.Forms.Label();
      this.panGeneral = new System.Windows.Forms.Panel();
      this.cbxType = new CxComboBox();
      this.lblName = new System.Windows.Forms.Label();
      this.lblType = new System.Windows.Forms.Label();
      this.txtName = new System.Windows.Forms.TextBox();
      this.btnNew = new Button();
      this.btnDelete = new Button();
      this.tabDataAccessConnection = new TabControl();
      this.tabDataAccessConnectionPage = new TabPage();
      this.grdDataAccessConnection = new CxGridView();
      this.ctxDataAccessConnectionContext.SuspendLayout();
      this.tabDetail.SuspendLayout();
      this.tabDetailConfiguration.SuspendLayout();
      this.panConfiguration.SuspendLayout();
      this.panCustomDataAccessConnection.SuspendLayout();
      this.panGeneral.SuspendLayout();
      this.tabDataAccessConnection.SuspendLayout();
      this.tabDataAccessConnectionPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdDataAccessConnection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdDataAccessConnection.MasterTemplate)).BeginInit();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.AccessibleName = "btnOk";
      this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnOk.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
      this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnOk.ButtonStyle = ButtonStyle.Highlight;
      this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnOk.FlatAppearance.BorderSize = 0;
      this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
      this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnOk.ForeColor = System.Drawing.Color.White;
      this.btnOk.Location = new System.Drawing.Point(510, 326);
      this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(74, 24);
      this.btnOk.TabIndex = 3;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.AccessibleName = "btnCancel";
      this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnCancel.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
      this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnCancel.FlatAppearance.BorderSize = 0;
      this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
      this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnCancel.ForeColor = System.Drawing.Color.White;
      this.btnCancel.Location = new System.Drawing.Point(430, 326);
      this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(74, 24);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // ctxDataAccessConnectionContext
      // 
      this.ctxDataAccessConnectionContext.AccessibleName = "ctxDataAccessConnectionContext";
      this.ctxDataAccessConnectionContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ctxDataAccessConnectionNew,
        this.sprDataAccessConnectionContext1,
        this.ctxDataAccessConnectionDelete});
      this.ctxDataAccessConnectionContext.Name = "ctxTableContext";
      this.ctxDataAccessConnectionContext.Size = new System.Drawing.Size(189, 54);
      // 
      // ctxDataAccessConnectionNew
      // 
      this.ctxDataAccessConnectionNew.AccessibleName = "ctxDataAccessConnectionNew";
      this.ctxDataAccessConnectionNew.Name = "ctxDataAccessConnectionNew";
      this.ctxDataAccessConnectionNew.Size = new System.Drawing.Size(188, 22);
      this.ctxDataAccessConnectionNew.Text = "Add New Connection";
      this.ctxDataAccessConnectionNew.Click += new System.EventHandler(this.ctxDataAccessConnectionNew_Click);
      // 
      // sprDataAccessConnectionContext1
      // 
      this.sprDataAccessConnectionContext1.AccessibleName = "sprDataAccessConnectionContext1";
      this.sprDataAccessConnectionContext1.Name = "sprDataAccessConnectionContext1";
      this.sprDataAccessConnectionContext1.Size = new System.Drawing.Size(185, 6);
      // 
      // ctxDataAccessConnectionDelete
      // 
      this.ctxDataAccessConnectionDelete.AccessibleName = "ctxDataAccessConnectionDelete";
      this.ctxDataAccessConnectionDelete.Name = "ctxDataAccessConnectionDelete";
      this.ctxDataAccessConnectionDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
      this.ctxDataAccessConnectionDelete.Size = new System.Drawing.Size(188, 22);
      this.ctxDataAccessConnectionDelete.Text = "Delete";
      this.ctxDataAccessConnectionDelete.Click += new System.EventHandler(this.ctxDataAccessConnectionDelete_Click);
      // 
      // tabDetail
      // 
      this.tabDetail.AccessibleName = "tabDetail";
      this.tabDetail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.tabDetail.Controls.Add(this.tabDetailConfiguration);
      this.tabDetail.Location = new System.Drawing.Point(180, 3);
      this.tabDetail.Margin = new System.Windows.Forms.Padding(0);
      this.tabDetail.MinimumSize = new System.Drawing.Size(300, 180);
      this.tabDetail.Name = "tabDetail";
      this.tabDetail.SelectedIndex = 0;
      this.tabDetail.SelectedTab = this.tabDetailConfiguration;
      this.tabDetail.Size = new System.Drawing.Size(410, 314);
      this.tabDetail.TabIndex = 0;
      // 
      // tabDetailConfiguration
      // 
      this.tabDetailConfiguration.AccessibleName = "tabDetailConfiguration";
      this.tabDetailConfiguration.BackColor = System.Drawing.Color.White;
      this.tabDetailConfiguration.Controls.Add(this.panConfiguration);
      this.tabDetailConfiguration.Controls.Add(this.panGeneral);
      this.tabDetailConfiguration.Displayed = true;
      this.tabDetailConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabDetailConfiguration.ImageIndex = -1;
      this.tabDetailConfiguration.IsHighlighted = false;
      this.tabDetailConfiguration.Location = new System.Drawing.Point(4, 30);
      this.tabDetailConfiguration.Margin = new System.Windows.Forms.Padding(0);
      this.tabDetailConfiguration.Name = "tabDetailConfiguration";
      this.tabDetailConfiguration.Size = new System.Drawing.Size(402, 280);
      this.tabDetailConfiguration.TabIndex = 4;
      this.tabDetailConfiguration.Text = "Configuration";
      // 
      // panConfiguration
      // 
      this.panConfiguration.AccessibleName = "panConfiguration";
      this.panConfiguration.Controls.Add(this.panConnectorDataAccessConnection);
      this.panConfiguration.Controls.Add(this.panCustomDataAccessConnection);
      this.panConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panConfiguration.Location = new System.Drawing.Point(0, 47);
      this.panConfiguration.Margin = new System.Windows.Forms.Padding(0);
      this.panConfiguration.Name = "panConfiguration";
      this.panConfiguration.Size = new System.Drawing.Size(402, 233);
      this.panConfiguration.TabIndex = 16;
      // 
      // panConnectorDataAccessConnection
      // 
      this.panConnectorDataAccessConnection.AccessibleName = "panConnectorDataAccessConnection";
      this.panConnectorDataAccessConnection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panConnectorDataAccessConnection.Location = new System.Drawing.Point(0, 100);
      this.panConnectorDataAccessConnection.Name = "panConnectorDataAccessConnection";
      this.panConnectorDataAccessConnection.Size = new System.Drawing.Size(402, 133);
      this.panConnectorDataAccessConnection.TabIndex = 1;
      // 
      // panCustomDataAccessConnection
      // 
      this.panCustomDataAccessConnection.AccessibleName = "panCustomDataAccessConnection";
      this.panCustomDataAccessConnection.Controls.Add(this.btnOpenQueryBuilder);
      this.panCustomDataAccessConnection.Controls.Add(this.txtQuery);
      this.panCustomDataAccessConnection.Controls.Add(this.lblQuery);
      this.panCustomDataAccessConnection.Controls.Add(this.btnOpenDatabaseConnectionEditor);
      this.panCustomDataAccessConnection.Controls.Add(this.cbxDatabaseConnection);
      this.panCustomDataAccessConnection.Controls.Add(this.lblDatabaseConnection);
      this.panCustomDataAccessConnection.Dock = System.Windows.Forms.DockStyle.Top;
      this.panCustomDataAccessConnection.Location = new System.Drawing.Point(0, 0);
      this.panCustomDataAccessConnection.Name = "panCustomDataAccessConnection";
      this.panCustomDataAccessConnection.Size = new System.Drawing.Size(402, 100);
      this.panCustomDataAccessConnection.TabIndex = 0;
      // 
      // btnOpenQueryBuilder
      // 
      this.btnOpenQueryBuilder.AccessibleName = "btnOpenQueryBuilder";
      this.btnOpenQueryBuilder.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
      this.btnOpenQueryBuilder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnOpenQueryBuilder.AutoSize = true;
      this.btnOpenQueryBuilder.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
      this.btnOpenQueryBuilder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnOpenQueryBuilder.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnOpenQueryBuilder.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
      this.btnOpenQueryBuilder.Location = new System.Drawing.Point(321, 28);
      this.btnOpenQueryBuilder.Name = "btnOpenQueryBuilder";
      this.btnOpenQueryBuilder.Size = new System.Drawing.Size(69, 13);
      this.btnOpenQueryBuilder.TabIndex = 5;
      this.btnOpenQueryBuilder.TabStop = true;
      this.btnOpenQueryBuilder.Text = "Query builder";
      this.btnOpenQueryBuilder.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
      this.btnOpenQueryBuilder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnOpenQueryBuilder_LinkClicked);
      // 
      // txtQuery
      // 
      this.txtQuery.AccessibleName = "txtQuery";
      this.txtQuery.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.txtQuery.Location = new System.Drawing.Point(102, 25);
      this.txtQuery.Multiline = true;
      this.txtQuery.Name = "txtQuery";
      this.txtQuery.Size = new System.Drawing.Size(218, 72);
      this.txtQuery.TabIndex = 4;
      // 
      // lblQuery
      // 
      this.lblQuery.AccessibleName = "lblQuery";
      this.lblQuery.AutoSize = true;
      this.lblQuery.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblQuery.Location = new System.Drawing.Point(58, 28);
      this.lblQuery.Name = "lblQuery";
      this.lblQuery.Size = new System.Drawing.Size(38, 13);
      this.lblQuery.TabIndex = 3;
      this.lblQuery.Text = "Query:";
      this.lblQuery.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // btnOpenDatabaseConnectionEditor
      // 
      this.btnOpenDatabaseConnectionEditor.AccessibleName = "btnOpenDatabaseConnectionEditor";
      this.btnOpenDatabaseConnectionEditor.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
      this.btnOpenDatabaseConnectionEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.btnOpenDatabaseConnectionEditor.AutoSize = true;
      this.btnOpenDatabaseConnectionEditor.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
      this.btnOpenDatabaseConnectionEditor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
      this.btnOpenDatabaseConnectionEditor.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
      this.btnOpenDatabaseConnectionEditor.Location = new System.Drawing.Point(321, 6);
      this.btnOpenDatabaseConnectionEditor.Name = "btnOpenDatabaseConnectionEditor";
      this.btnOpenDatabaseConnectionEditor.Size = new System.Drawing.Size(66, 13);
      this.btnOpenDatabaseConnectionEditor.TabIndex = 2;
      this.btnOpenDatabaseConnectionEditor.TabStop = true;
      this.btnOpenDatabaseConnectionEditor.Text = "Connections";
      this.btnOpenDatabaseConnectionEditor.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
      this.btnOpenDatabaseConnectionEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnOpenDatabaseConnectionEditor_LinkClicked);
      // 
      // cbxDatabaseConnection
      // 
      this.cbxDatabaseConnection.AccessibleName = "cbxDatabaseConnection";
      this.cbxDatabaseConnection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbxDatabaseConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbxDatabaseConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxDatabaseConnection.FormattingEnabled = true;
      this.cbxDatabaseConnection.Location = new System.Drawing.Point(102, 3);
      this.cbxDatabaseConnection.Name = "cbxDatabaseConnection";
      this.cbxDatabaseConnection.Size = new System.Drawing.Size(218, 21);
      this.cbxDatabaseConnection.TabIndex = 1;
      // 
      // lblDatabaseConnection
      // 
      this.lblDatabaseConnection.AccessibleName = "lblDatabaseConnection";
      this.lblDatabaseConnection.AutoSize = true;
      this.lblDatabaseConnection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblDatabaseConnection.Location = new System.Drawing.Point(40, 6);
      this.lblDatabaseConnection.Name = "lblDatabaseConnection";
      this.lblDatabaseConnection.Size = new System.Drawing.Size(56, 13);
      this.lblDatabaseConnection.TabIndex = 0;
      this.lblDatabaseConnection.Text = "Database:";
      this.lblDatabaseConnection.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // panGeneral
      // 
      this.panGeneral.AccessibleName = "panGeneral";
      this.panGeneral.Controls.Add(this.cbxType);
      this.panGeneral.Controls.Add(this.lblName);
      this.panGeneral.Controls.Add(this.lblType);
      this.panGeneral.Controls.Add(this.txtName);
      this.panGeneral.Dock = System.Windows.Forms.DockStyle.Top;
      this.panGeneral.Location = new System.Drawing.Point(0, 0);
      this.panGeneral.Name = "panGeneral";
      this.panGeneral.Size = new System.Drawing.Size(402, 47);
      this.panGeneral.TabIndex = 17;
      // 
      // cbxType
      // 
      this.cbxType.AccessibleName = "cbxType";
      this.cbxType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.cbxType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxType.FormattingEnabled = true;
      this.cbxType.Location = new System.Drawing.Point(102, 24);
      this.cbxType.Name = "cbxType";
      this.cbxType.Size = new System.Drawing.Size(218, 21);
      this.cbxType.TabIndex = 3;
      // 
      // lblName
      // 
      this.lblName.AccessibleName = "lblName";
      this.lblName.AutoSize = true;
      this.lblName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblName.Location = new System.Drawing.Point(3, 5);
      this.lblName.Name = "lblName";
      this.lblName.Size = new System.Drawing.Size(93, 13);
      this.lblName.TabIndex = 0;
      this.lblName.Text = "Connection name:";
      this.lblName.TextAlign = System.Drawing.ContentAlignment.TopRight;
      // 
      // lblType
      // 
      this.lblType.AccessibleName = "lblType";
      this.lblType.AutoSize = true;
      this.lblType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.lblType.Location = new System.Drawing.Point(62, 27);
      this.lblType.Name = "lblType";
      this.lblType.Size = new System.Drawing.Size(34, 13);
      this.lblType.TabIndex = 2;
      this.lblType.Text = "Type:";
      // 
      // txtName
      // 
      this.txtName.AccessibleName = "txtName";
      this.txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.txtName.Location = new System.Drawing.Point(102, 2);
      this.txtName.Name = "txtName";
      this.txtName.Size = new System.Drawing.Size(218, 20);
      this.txtName.TabIndex = 1;
      // 
      // btnNew
      // 
      this.btnNew.AccessibleName = "btnNew";
      this.btnNew.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.btnNew.BackColor = System.Drawing.Color.Transparent;
      this.btnNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnNew.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnNew.FlatAppearance.BorderSize = 0;
      this.btnNew.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
      this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnNew.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnNew.ForeColor = System.Drawing.Color.White;
      this.btnNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnNew.Location = new System.Drawing.Point(6, 326);
      this.btnNew.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.btnNew.Name = "btnNew";
      this.btnNew.Size = new System.Drawing.Size(74, 24);
      this.btnNew.TabIndex = 1;
      this.btnNew.Text = "New";
      this.btnNew.UseVisualStyleBackColor = true;
      this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
      // 
      // btnDelete
      // 
      this.btnDelete.AccessibleName = "btnDelete";
      this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.btnDelete.BackColor = System.Drawing.Color.Transparent;
      this.btnDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnDelete.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnDelete.FlatAppearance.BorderSize = 0;
      this.btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
      this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnDelete.Font = new System.Drawing.Font("Arial", 8.25F);
      this.btnDelete.ForeColor = System.Drawing.Color.White;
      this.btnDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.btnDelete.Location = new System.Drawing.Point(83, 326);
      this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(74, 24);
      this.btnDelete.TabIndex = 2;
      this.btnDelete.Text = "Delete";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // tabDataAccessConnection
      // 
      this.tabDataAccessConnection.AccessibleName = "tabDataAccessConnection";
      this.tabDataAccessConnection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.tabDataAccessConnection.Controls.Add(this.tabDataAccessConnectionPage);
      this.tabDataAccessConnection.Location = new System.Drawing.Point(0, 3);
      this.tabDataAccessConnection.Margin = new System.Windows.Forms.Padding(0);
      this.tabDataAccessConnection.MinimumSize = new System.Drawing.Size(100, 180);
      this.tabDataAccessConnection.Name = "tabDataAccessConnection";
      this.tabDataAccessConnection.SelectedIndex = 0;
      this.tabDataAccessConnection.SelectedTab = this.tabDataAccessConnectionPage;
      this.tabDataAccessConnection.Size = new System.Drawing.Size(180, 314);
      this.tabDataAccessConnection.TabIndex = 0;
      // 
      // tabDataAccessConnectionPage
      // 
      this.tabDataAccessConnectionPage.AccessibleName = "tabDataAccessConnectionPage";
      this.tabDataAccessConnectionPage.BackColor = System.Drawing.Color.White;
      this.tabDataAccessConnectionPage.Controls.Add(this.grdDataAccessConnection);
      this.tabDataAccessConnectionPage.Displayed = true;
      this.tabDataAccessConnectionPage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabDataAccessConnectionPage.ImageIndex = -1;
      this.tabDataAccessConnectionPage.IsHighlighted = false;
      this.tabDataAccessConnectionPage.Location = new System.Drawing.Point(4, 30);
      this.tabDataAccessConnectionPage.Margin = new System.Windows.Forms.Padding(0);
      this.tabDataAccessConnectionPage.Name = "tabDataAccessConnectionPage";
      this.tabDataAccessConnectionPage.Size = new System.Drawing.Size(172, 280);
      this.tabDataAccessConnectionPage.TabIndex = 1;
      this.tabDataAccessConnectionPage.Text = "Data Access Connections";
      // 
      // grdDataAccessConnection
      // 
      this.grdDataAccessConnection.AccessibleName = "grdDataAccessConnection";
      this.grdDataAccessConnection.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
      this.grdDataAccessConnection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdDataAccessConnection.Location = new System.Drawing.Point(0, 0);
      this.grdDataAccessConnection.MasterTemplate.AllowAddNewRow = false;
      this.grdDataAccessConnection.MasterTemplate.AllowDeleteRow = false;
      this.grdDataAccessConnection.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
      gridViewTextBoxColumn1.FieldName = "Name";
      gridViewTextBoxColumn1.HeaderText = "NAME";
      gridViewTextBoxColumn1.Name = "Name";
      gridViewTextBoxColumn1.Width = 171;
      this.grdDataAccessConnection.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
        gridViewTextBoxColumn1});
      this.grdDataAccessConnection.MasterTemplate.EnableGrouping = false;
      this.grdDataAccessConnection.MasterTemplate.ShowColumnHeaders = false;
      this.grdDataAccessConnection.MasterTemplate.ShowRowHeaderColumn = false;
      this.grdDataAccessConnection.Name = "grdDataAccessConnection";
      this.grdDataAccessConnection.Size = new System.Drawing.Size(172, 280);
      this.grdDataAccessConnection.TabIndex = 1;
      this.grdDataAccessConnection.Text = "cxGridView1";
      this.grdDataAccessConnection.ThemeName = "AlmevanTheme";
      this.grdDataAccessConnection.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataAccessConnection_RowSelectionChanged);
      // 
      // DataAccessConnectionEditor
      // 
      this.AccessibleName = "DataAccessConnectionEditor";
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(592, 358);
      this.Controls.Add(this.btnNew);
      this.Controls.Add(this.tabDataAccessConnection);
      this.Controls.Add(this.tabDetail);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnDelete);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimumSize = new System.Drawing.Size(575, 372);
      this.Name = "DataAccessConnectionEditor";
      this.Text = "Data Access Connections";
      this.ctxDataAccessConnectionContext.ResumeLayout(false);
      this.tabDetail.ResumeLayout(false);
      this.tabDetailConfiguration.ResumeLayout(false);
      this.panConfiguration.ResumeLayout(false);
      this.panCustomDataAccessConnection.ResumeLayout(false);
      this.panCustomDataAccessConnection.PerformLayout();
      this.panGeneral.ResumeLayout(false);
      this.panGeneral.PerformLayout();
      this.tabDataAccessConnection.ResumeLayout(false);
      this.tabDataAccessConnectionPage.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdDataAccessConnection.MasterTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdDataAccessConnection)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
