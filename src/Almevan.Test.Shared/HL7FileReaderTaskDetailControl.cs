/*
 * Provides an editor control for an HL7 file reader task model: source type, file or directory
 * path, filename pattern, credentials, timeout, encoding, and wait ranges before start and after
 * end. The constructor builds the controls, fills the method and encoding lists, then registers
 * the view with the presenter. Assigning HL7FileReaderTaskDetail moves the PropertyChanged
 * subscription to the new model and rebuilds every binding. Each model change rereads the
 * control-level bindings that drive Enabled and panel visibility, then is re-raised as
 * HL7FileReaderTaskDetail_PropertyChanged. Browse clicks are re-raised as events, and Dispose
 * undoes bindings, handlers and presenter registration.
 */
#region Using

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Almevan.Test.Shared
{
	public class HL7FileReaderTaskDetailControl : BaseControl, IHL7FileReaderTaskDetailControlView
	{
		#region Fields

		/// <summary>
		/// Supplied by the constructor and told to unregister the view in Dispose.
		/// </summary>
		private HL7FileReaderTaskDetailControlPresenter _presenter;
		/// <summary>
		/// Model currently bound; when null, all bindings are cleared and none are added.
		/// </summary>
		private HL7FileReaderTaskDetailModel _hl7FileReaderTaskDetail;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Controls

		private TableLayoutPanel tlpWaitConfiguration;
		private Label lblBeforeStartPart1;
		private Label lblAfterEndPart3;
		private Label lblAfterEndPart1;
		private Label lblBeforeStartPart3;
		private TextBox txtMaxWaitAfterEnd;
		private TextBox txtMinWaitAfterEnd;
		private Label lblAfterEndPart2;
		private TextBox txtMaxWaitBeforeStart;
		private TextBox txtMinWaitBeforeStart;
		private Label lblBeforeStartPart2;
		private Panel panWaitBeforeStart;
		private Panel panWaitAfterEnd;
		private Label lblMethod;
		private Label lblDirectoryPath;
		private Label lblFilenamePattern;
		private Label lblUsername;
		private Label lblPassword;
		private TextBox txtDirectoryPath;
		private TextBox txtFilenamePattern;
		private TextBox txtUsername;
		private TextBox txtPassword;
		private CxComboBox cboMethod;
		private Label lblTimeout;
		private TextBox txtTimeout;
		private Panel panDirectoryPath;
		private Panel panFilenamePattern;
		private CheckBox chkUseRegex;
		private Panel panTimeout;
		private Label lblTimeoutUnit;
		private TableLayoutPanel tlpHl7FileWriterConfiguration;
		private CheckBox chkRecursive;
		private Panel panMethod;
		private Panel panFilename;
		private Panel panUsername;
		private Panel panPassword;
		private Label lblFilename;
		private TextBox txtFilename;
		private CommonActionButton btnBrowseDirectory;
		private CommonActionButton btnBrowseFilename;
		private Panel panEncoding;
		private Label lblEncoding;
		private EncodingComboBox cboEncoding;

		#endregion

		#region Events

		#region Override

		#endregion

		#region Public

		public event EventHandler<PropertyChangedEventArgs> HL7FileReaderTaskDetail_PropertyChanged;
		public event EventHandler<EventArgs> BrowseFilename_Clicked;
		public event EventHandler<EventArgs> BrowseDirectory_Clicked;

		#endregion

		#region Private

		#endregion

		#region Protected

		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// Order matters: InitializeComponent creates cboMethod and cboEncoding before
		/// InitializeDisplay fills them, and RegisterView runs last so the presenter gets a fully
		/// built view.
		/// </summary>
		public HL7FileReaderTaskDetailControl(HL7FileReaderTaskDetailControlPresenter presenter) : base()
		{
			_presenter = presenter;

			InitializeComponent();
			InitializeDisplay();

			_presenter.RegisterView(this, Resource.ResourceManager);
		}

		#endregion

		#region Methods

		#region Override

		#endregion

		#region Public

		#region Event Handlers

		/// <summary>
		/// Runs for every model property change; the sender and arguments are passed on unchanged
		/// after the control-level bindings (Enabled and the three visibility flags) are reread.
		/// </summary>
		private void hl7FileReaderTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Mono's bindings do not follow the model's PropertyChanged: the fields shown for the method chosen are read again.
			foreach (Binding binding in DataBindings)
			{
				binding.ReadValue();
			}
			OnHL7FileReaderTaskDetail_PropertyChanged(sender, e);
		}

		private void btnBrowseFilename_Click(object sender, EventArgs e)
		{
			OnBrowseFilename_Clicked(sender, e);
		}

		private void btnBrowseDirectory_Click(object sender, EventArgs e)
		{
			OnBrowseDirectory_Clicked(sender, e);
		}
		#endregion

		/// <summary>
		/// The setter unsubscribes from the old model before subscribing to the new one.
		/// Reassigning the same instance therefore leaves exactly one handler attached, and a
		/// replaced model stops driving this control. Setting null clears the bindings and adds
		/// none.
		/// </summary>
		public HL7FileReaderTaskDetailModel HL7FileReaderTaskDetail
		{
			get
			{
				return _hl7FileReaderTaskDetail;
			}

			set
			{
				if (_hl7FileReaderTaskDetail != null)
				{
					_hl7FileReaderTaskDetail.PropertyChanged -= hl7FileReaderTaskDetail_PropertyChanged;
				}

				_hl7FileReaderTaskDetail = value;
				if (_hl7FileReaderTaskDetail != null)
				{
					_hl7FileReaderTaskDetail.PropertyChanged += hl7FileReaderTaskDetail_PropertyChanged;
				}

				ResetHL7FileReaderTaskDetailBindings();
			}
		}

		/// <summary>
		/// Bound one-way from the model's IsHL7FileReaderTypeFileSelected flag.
		/// </summary>
		public bool FilenameVisible
		{
			get { return panFilename.Visible; }
			set
			{
				panFilename.Visible = value;
			}
		}

		/// <summary>
		/// One flag shows or hides both the directory panel and the filename pattern panel; the
		/// getter reads only the directory panel.
		/// </summary>
		public bool DirectoryVisible
		{
			get { return panDirectoryPath.Visible; }
			set
			{
				panDirectoryPath.Visible = value;
				panFilenamePattern.Visible = value;
			}
		}

		/// <summary>
		/// Drives the username, password and timeout panels together; the getter reports only the
		/// username panel.
		/// </summary>
		public bool AuthenticationVisible
		{
			get { return panUsername.Visible; }
			set
			{
				panUsername.Visible = value;
				panPassword.Visible = value;
				panTimeout.Visible = value;
			}
		}


		/// <summary>
		/// Raising is skipped when nothing is subscribed, which avoids invoking a null delegate.
		/// </summary>
		protected void OnHL7FileReaderTaskDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (HL7FileReaderTaskDetail_PropertyChanged != null)
			{
				HL7FileReaderTaskDetail_PropertyChanged(sender, e);
			}
		}

		protected void OnBrowseFilename_Clicked(object sender, EventArgs e)
		{
			if (BrowseFilename_Clicked != null)
			{
				BrowseFilename_Clicked(sender, e);
			}
		}

		protected void OnBrowseDirectory_Clicked(object sender, EventArgs e)
		{
			if (BrowseDirectory_Clicked != null)
			{
				BrowseDirectory_Clicked(sender, e);
			}
		}


		/// <summary>
		/// Key is the displayed text and Value is the enum value that the SelectedValue binding
		/// writes to HL7FileReaderType. Only File and Directory are offered; AuthenticationVisible
		/// follows a separate FTP flag on the model.
		/// </summary>
		private void InitializeDisplay()
		{
			cboMethod.DisplayMember = "Key";
			cboMethod.ValueMember = "Value";
			cboMethod.DataSource = HL7FileReaderTypeUtil.GetKeyValuePairs(new HL7FileReaderType[] { HL7FileReaderType.File, HL7FileReaderType.Directory });

			cboEncoding.InitializeComponent(true, false);
		}

		/// <summary>
		/// StopBindings runs on the same controls whose DataBindings are then cleared. A control
		/// bound in ResetHL7FileReaderTaskDetailBindings but missing here would keep a binding to
		/// the previous model.
		/// </summary>
		private void ClearHL7FileReaderTaskDetailBindings()
		{
			Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { this, txtMinWaitBeforeStart, txtMaxWaitBeforeStart, txtMinWaitAfterEnd, txtMaxWaitAfterEnd, cboMethod, txtFilename, txtDirectoryPath, chkRecursive, txtFilenamePattern, chkUseRegex, txtUsername, txtPassword, txtTimeout, cboEncoding });
			DataBindings.Clear();
			txtMinWaitBeforeStart.DataBindings.Clear();
			txtMaxWaitBeforeStart.DataBindings.Clear();
			txtMinWaitAfterEnd.DataBindings.Clear();
			txtMaxWaitAfterEnd.DataBindings.Clear();
			cboMethod.DataBindings.Clear();
			txtFilename.DataBindings.Clear();
			txtDirectoryPath.DataBindings.Clear();
			chkRecursive.DataBindings.Clear();
			txtFilenamePattern.DataBindings.Clear();
			chkUseRegex.DataBindings.Clear();
			txtUsername.DataBindings.Clear();
			txtPassword.DataBindings.Clear();
			txtTimeout.DataBindings.Clear();
			cboEncoding.DataBindings.Clear();
		}

		/// <summary>
		/// Clearing first keeps a new model's bindings from stacking on the old model's bindings.
		/// </summary>
		private void ResetHL7FileReaderTaskDetailBindings()
		{
			ClearHL7FileReaderTaskDetailBindings();

			if (HL7FileReaderTaskDetail != null)
			{
				// NegateBinding inverts IsReadOnly, so a read-only model disables the whole
				// control and its children; DataSourceUpdateMode.Never keeps the flow one-way.
				DataBindings.Add(new NegateBinding("Enabled", HL7FileReaderTaskDetail, "IsReadOnly", DataSourceUpdateMode.Never));
				// The three visibility flags only flow from the model into the control, never
				// back.
				DataBindings.Add("FilenameVisible", HL7FileReaderTaskDetail, "IsHL7FileReaderTypeFileSelected", false, DataSourceUpdateMode.Never);
				DataBindings.Add("DirectoryVisible", HL7FileReaderTaskDetail, "IsHL7FileReaderTypeDirectorySelected", false, DataSourceUpdateMode.Never);
				DataBindings.Add("AuthenticationVisible", HL7FileReaderTaskDetail, "IsHL7FileReaderTypeFTPSelected", false, DataSourceUpdateMode.Never);

				// OnPropertyChanged writes to the model on every change of the text, so the wait
				// values update as the user types.
				txtMinWaitBeforeStart.DataBindings.Add("Text", HL7FileReaderTaskDetail, "MinWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
				txtMaxWaitBeforeStart.DataBindings.Add("Text", HL7FileReaderTaskDetail, "MaxWaitBeforeStart", false, DataSourceUpdateMode.OnPropertyChanged);
				txtMinWaitAfterEnd.DataBindings.Add("Text", HL7FileReaderTaskDetail, "MinWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);
				txtMaxWaitAfterEnd.DataBindings.Add("Text", HL7FileReaderTaskDetail, "MaxWaitAfterEnd", false, DataSourceUpdateMode.OnPropertyChanged);

				// A selection in the combo writes the enum value to the model, whose type flags
				// then change the visible panels through the PropertyChanged handler.
				cboMethod.DataBindings.Add("SelectedValue", HL7FileReaderTaskDetail, "HL7FileReaderType", false, DataSourceUpdateMode.OnPropertyChanged);
				txtFilename.DataBindings.Add("Text", HL7FileReaderTaskDetail, "Filename", false, DataSourceUpdateMode.OnPropertyChanged);
				txtDirectoryPath.DataBindings.Add("Text", HL7FileReaderTaskDetail, "DirectoryPath", false, DataSourceUpdateMode.OnPropertyChanged);
				chkRecursive.DataBindings.Add("Checked", HL7FileReaderTaskDetail, "RecursiveSearch", false, DataSourceUpdateMode.OnPropertyChanged);
				// OnValidation writes the pattern, username and password only when the control
				// validates, for example when it loses focus, rather than on each keystroke.
				txtFilenamePattern.DataBindings.Add("Text", HL7FileReaderTaskDetail, "FilenamePattern", false, DataSourceUpdateMode.OnValidation);
				chkUseRegex.DataBindings.Add("Checked", HL7FileReaderTaskDetail, "UseRegex", false, DataSourceUpdateMode.OnPropertyChanged);
				txtUsername.DataBindings.Add("Text", HL7FileReaderTaskDetail, "Username", false, DataSourceUpdateMode.OnValidation);
				txtPassword.DataBindings.Add("Text", HL7FileReaderTaskDetail, "Password", false, DataSourceUpdateMode.OnValidation);
				txtTimeout.DataBindings.Add("Text", HL7FileReaderTaskDetail, "Timeout", false, DataSourceUpdateMode.OnPropertyChanged);
				
				cboEncoding.DataBindings.Add("SelectedEncoding", HL7FileReaderTaskDetail, "Encoding", false, DataSourceUpdateMode.OnPropertyChanged);
			}
		}
		#endregion

		#region Protected

		/// <summary>
		/// Failures while detaching are swallowed so that components and the base class are still
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					ClearHL7FileReaderTaskDetailBindings();

					btnBrowseFilename.Click -= btnBrowseFilename_Click;
					btnBrowseDirectory.Click -= btnBrowseDirectory_Click;

					if (_hl7FileReaderTaskDetail != null)
					{
						_hl7FileReaderTaskDetail.PropertyChanged -= hl7FileReaderTaskDetail_PropertyChanged;
					}

					if (_presenter != null)
					{
						_presenter.UnregisterView();
					}
				}
				catch
				{ }

				// InitializeComponent never assigns components, so the null-conditional call is
				// needed here.
				components?.Dispose();
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Private

		/// <summary>
		/// Builds two top-docked tables, a wait-range table and an eight-row settings table. The
		/// rows, from top to bottom, are method, filename, directory, pattern, username, password,
		/// timeout and encoding. The settings table is added first and docking follows reverse add
		/// order, so the wait table sits at the top.
		/// </summary>
		private void InitializeComponent()
		{
			this.tlpWaitConfiguration = new System.Windows.Forms.TableLayoutPanel();
			this.panWaitAfterEnd = new System.Windows.Forms.Panel();
			this.txtMinWaitAfterEnd = new System.Windows.Forms.TextBox();
			this.lblAfterEndPart2 = new System.Windows.Forms.Label();
			this.txtMaxWaitAfterEnd = new System.Windows.Forms.TextBox();
			this.lblAfterEndPart3 = new System.Windows.Forms.Label();
			this.lblBeforeStartPart1 = new System.Windows.Forms.Label();
			this.panWaitBeforeStart = new System.Windows.Forms.Panel();
			this.txtMinWaitBeforeStart = new System.Windows.Forms.TextBox();
			this.txtMaxWaitBeforeStart = new System.Windows.Forms.TextBox();
			this.lblBeforeStartPart3 = new System.Windows.Forms.Label();
			this.lblBeforeStartPart2 = new System.Windows.Forms.Label();
			this.lblAfterEndPart1 = new System.Windows.Forms.Label();
			this.lblDirectoryPath = new System.Windows.Forms.Label();
			this.panTimeout = new System.Windows.Forms.Panel();
			this.lblTimeout = new System.Windows.Forms.Label();
			this.lblTimeoutUnit = new System.Windows.Forms.Label();
			this.txtTimeout = new System.Windows.Forms.TextBox();
			this.panFilenamePattern = new System.Windows.Forms.Panel();
			this.lblFilenamePattern = new System.Windows.Forms.Label();
			this.chkUseRegex = new System.Windows.Forms.CheckBox();
			this.txtFilenamePattern = new System.Windows.Forms.TextBox();
			this.panDirectoryPath = new System.Windows.Forms.Panel();
			this.btnBrowseDirectory = new Almevan.Shared.UI.CommonActionButton();
			this.chkRecursive = new System.Windows.Forms.CheckBox();
			this.txtDirectoryPath = new System.Windows.Forms.TextBox();
			this.lblMethod = new System.Windows.Forms.Label();
			this.lblUsername = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.txtUsername = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.cboMethod = new Almevan.Shared.UI.CxComboBox();
			this.tlpHl7FileWriterConfiguration = new System.Windows.Forms.TableLayoutPanel();
			this.panEncoding = new System.Windows.Forms.Panel();
			this.cboEncoding = new Almevan.Shared.UI.EncodingComboBox();
			this.lblEncoding = new System.Windows.Forms.Label();
			this.panMethod = new System.Windows.Forms.Panel();
			this.panFilename = new System.Windows.Forms.Panel();
			this.btnBrowseFilename = new Almevan.Shared.UI.CommonActionButton();
			this.txtFilename = new System.Windows.Forms.TextBox();
			this.lblFilename = new System.Windows.Forms.Label();
			this.panUsername = new System.Windows.Forms.Panel();
			this.panPassword = new System.Windows.Forms.Panel();
			this.tlpWaitConfiguration.SuspendLayout();
			this.panWaitAfterEnd.SuspendLayout();
			this.panWaitBeforeStart.SuspendLayout();
			this.panTimeout.SuspendLayout();
			this.panFilenamePattern.SuspendLayout();
			this.panDirectoryPath.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnBrowseDirectory)).BeginInit();
			this.tlpHl7FileWriterConfiguration.SuspendLayout();
			this.panEncoding.SuspendLayout();
			this.panMethod.SuspendLayout();
			this.panFilename.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnBrowseFilename)).BeginInit();
			this.panUsername.SuspendLayout();
			this.panPassword.SuspendLayout();
			this.SuspendLayout();
			// 
			// tlpWaitConfiguration
			// 
			this.tlpWaitConfiguration.AccessibleName = "tlpWaitConfiguration";
			this.tlpWaitConfiguration.AutoSize = true;
			this.tlpWaitConfiguration.ColumnCount = 2;
			this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpWaitConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpWaitConfiguration.Controls.Add(this.panWaitAfterEnd, 1, 1);
			this.tlpWaitConfiguration.Controls.Add(this.lblBeforeStartPart1, 0, 0);
			this.tlpWaitConfiguration.Controls.Add(this.panWaitBeforeStart, 1, 0);
			this.tlpWaitConfiguration.Controls.Add(this.lblAfterEndPart1, 0, 1);
			this.tlpWaitConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
			this.tlpWaitConfiguration.Location = new System.Drawing.Point(0, 0);
			this.tlpWaitConfiguration.Name = "tlpWaitConfiguration";
			this.tlpWaitConfiguration.RowCount = 3;
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpWaitConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpWaitConfiguration.Size = new System.Drawing.Size(707, 62);
			this.tlpWaitConfiguration.TabIndex = 0;
			// 
			// panWaitAfterEnd
			// 
			this.panWaitAfterEnd.AccessibleName = "panWaitAfterEnd";
			this.panWaitAfterEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panWaitAfterEnd.Controls.Add(this.txtMinWaitAfterEnd);
			this.panWaitAfterEnd.Controls.Add(this.lblAfterEndPart2);
			this.panWaitAfterEnd.Controls.Add(this.txtMaxWaitAfterEnd);
			this.panWaitAfterEnd.Controls.Add(this.lblAfterEndPart3);
			this.panWaitAfterEnd.Location = new System.Drawing.Point(138, 26);
			this.panWaitAfterEnd.Margin = new System.Windows.Forms.Padding(0);
			this.panWaitAfterEnd.Name = "panWaitAfterEnd";
			this.panWaitAfterEnd.Size = new System.Drawing.Size(569, 26);
			this.panWaitAfterEnd.TabIndex = 1;
			// 
			// txtMinWaitAfterEnd
			// 
			this.txtMinWaitAfterEnd.AccessibleName = "txtMinWaitAfterEnd";
			this.txtMinWaitAfterEnd.Location = new System.Drawing.Point(3, 3);
			this.txtMinWaitAfterEnd.Name = "txtMinWaitAfterEnd";
			this.txtMinWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
			this.txtMinWaitAfterEnd.TabIndex = 0;
			// 
			// lblAfterEndPart2
			// 
			this.lblAfterEndPart2.AccessibleName = "lblAfterEndPart2";
			this.lblAfterEndPart2.AutoSize = true;
			this.lblAfterEndPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAfterEndPart2.Location = new System.Drawing.Point(49, 6);
			this.lblAfterEndPart2.Name = "lblAfterEndPart2";
			this.lblAfterEndPart2.Size = new System.Drawing.Size(25, 13);
			this.lblAfterEndPart2.TabIndex = 41;
			this.lblAfterEndPart2.Text = "and";
			// 
			// txtMaxWaitAfterEnd
			// 
			this.txtMaxWaitAfterEnd.AccessibleName = "txtMaxWaitAfterEnd";
			this.txtMaxWaitAfterEnd.Location = new System.Drawing.Point(80, 3);
			this.txtMaxWaitAfterEnd.Name = "txtMaxWaitAfterEnd";
			this.txtMaxWaitAfterEnd.Size = new System.Drawing.Size(40, 20);
			this.txtMaxWaitAfterEnd.TabIndex = 1;
			// 
			// lblAfterEndPart3
			// 
			this.lblAfterEndPart3.AccessibleName = "lblAfterEndPart3";
			this.lblAfterEndPart3.AutoSize = true;
			this.lblAfterEndPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAfterEndPart3.Location = new System.Drawing.Point(126, 6);
			this.lblAfterEndPart3.Name = "lblAfterEndPart3";
			this.lblAfterEndPart3.Size = new System.Drawing.Size(53, 13);
			this.lblAfterEndPart3.TabIndex = 43;
			this.lblAfterEndPart3.Text = "second(s)";
			// 
			// lblBeforeStartPart1
			// 
			this.lblBeforeStartPart1.AccessibleName = "lblBeforeStartPart1";
			this.lblBeforeStartPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblBeforeStartPart1.AutoSize = true;
			this.lblBeforeStartPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBeforeStartPart1.Location = new System.Drawing.Point(5, 6);
			this.lblBeforeStartPart1.Name = "lblBeforeStartPart1";
			this.lblBeforeStartPart1.Size = new System.Drawing.Size(130, 13);
			this.lblBeforeStartPart1.TabIndex = 38;
			this.lblBeforeStartPart1.Text = "Before start, wait between";
			// 
			// panWaitBeforeStart
			// 
			this.panWaitBeforeStart.AccessibleName = "panWaitBeforeStart";
			this.panWaitBeforeStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panWaitBeforeStart.AutoSize = true;
			this.panWaitBeforeStart.Controls.Add(this.txtMinWaitBeforeStart);
			this.panWaitBeforeStart.Controls.Add(this.txtMaxWaitBeforeStart);
			this.panWaitBeforeStart.Controls.Add(this.lblBeforeStartPart3);
			this.panWaitBeforeStart.Controls.Add(this.lblBeforeStartPart2);
			this.panWaitBeforeStart.Location = new System.Drawing.Point(138, 0);
			this.panWaitBeforeStart.Margin = new System.Windows.Forms.Padding(0);
			this.panWaitBeforeStart.Name = "panWaitBeforeStart";
			this.panWaitBeforeStart.Size = new System.Drawing.Size(569, 26);
			this.panWaitBeforeStart.TabIndex = 0;
			// 
			// txtMinWaitBeforeStart
			// 
			this.txtMinWaitBeforeStart.AccessibleName = "txtMinWaitBeforeStart";
			this.txtMinWaitBeforeStart.Location = new System.Drawing.Point(3, 3);
			this.txtMinWaitBeforeStart.Name = "txtMinWaitBeforeStart";
			this.txtMinWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
			this.txtMinWaitBeforeStart.TabIndex = 0;
			// 
			// txtMaxWaitBeforeStart
			// 
			this.txtMaxWaitBeforeStart.AccessibleName = "txtMaxWaitBeforeStart";
			this.txtMaxWaitBeforeStart.Location = new System.Drawing.Point(80, 3);
			this.txtMaxWaitBeforeStart.Name = "txtMaxWaitBeforeStart";
			this.txtMaxWaitBeforeStart.Size = new System.Drawing.Size(40, 20);
			this.txtMaxWaitBeforeStart.TabIndex = 1;
			// 
			// lblBeforeStartPart3
			// 
			this.lblBeforeStartPart3.AccessibleName = "lblBeforeStartPart3";
			this.lblBeforeStartPart3.AutoSize = true;
			this.lblBeforeStartPart3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBeforeStartPart3.Location = new System.Drawing.Point(126, 6);
			this.lblBeforeStartPart3.Name = "lblBeforeStartPart3";
			this.lblBeforeStartPart3.Size = new System.Drawing.Size(53, 13);
			this.lblBeforeStartPart3.TabIndex = 42;
			this.lblBeforeStartPart3.Text = "second(s)";
			// 
			// lblBeforeStartPart2
			// 
			this.lblBeforeStartPart2.AccessibleName = "lblBeforeStartPart2";
			this.lblBeforeStartPart2.AutoSize = true;
			this.lblBeforeStartPart2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBeforeStartPart2.Location = new System.Drawing.Point(49, 6);
			this.lblBeforeStartPart2.Name = "lblBeforeStartPart2";
			this.lblBeforeStartPart2.Size = new System.Drawing.Size(25, 13);
			this.lblBeforeStartPart2.TabIndex = 40;
			this.lblBeforeStartPart2.Text = "and";
			// 
			// lblAfterEndPart1
			// 
			this.lblAfterEndPart1.AccessibleName = "lblAfterEndPart1";
			this.lblAfterEndPart1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblAfterEndPart1.AutoSize = true;
			this.lblAfterEndPart1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblAfterEndPart1.Location = new System.Drawing.Point(3, 32);
			this.lblAfterEndPart1.Name = "lblAfterEndPart1";
			this.lblAfterEndPart1.Size = new System.Drawing.Size(132, 13);
			this.lblAfterEndPart1.TabIndex = 39;
			this.lblAfterEndPart1.Text = "When done, wait between";
			// 
			// lblDirectoryPath
			// 
			this.lblDirectoryPath.AccessibleName = "lblDirectoryPath";
			this.lblDirectoryPath.AutoSize = true;
			this.lblDirectoryPath.Location = new System.Drawing.Point(39, 6);
			this.lblDirectoryPath.Name = "lblDirectoryPath";
			this.lblDirectoryPath.Size = new System.Drawing.Size(52, 13);
			this.lblDirectoryPath.TabIndex = 53;
			this.lblDirectoryPath.Text = "Directory:";
			// 
			// panTimeout
			// 
			this.panTimeout.AccessibleName = "panTimeout";
			this.panTimeout.Controls.Add(this.lblTimeout);
			this.panTimeout.Controls.Add(this.lblTimeoutUnit);
			this.panTimeout.Controls.Add(this.txtTimeout);
			this.panTimeout.Location = new System.Drawing.Point(0, 156);
			this.panTimeout.Margin = new System.Windows.Forms.Padding(0);
			this.panTimeout.Name = "panTimeout";
			this.panTimeout.Size = new System.Drawing.Size(212, 26);
			this.panTimeout.TabIndex = 7;
			// 
			// lblTimeout
			// 
			this.lblTimeout.AccessibleName = "lblTimeout";
			this.lblTimeout.AutoSize = true;
			this.lblTimeout.Location = new System.Drawing.Point(43, 7);
			this.lblTimeout.Name = "lblTimeout";
			this.lblTimeout.Size = new System.Drawing.Size(48, 13);
			this.lblTimeout.TabIndex = 62;
			this.lblTimeout.Text = "Timeout:";
			// 
			// lblTimeoutUnit
			// 
			this.lblTimeoutUnit.AccessibleName = "lblTimeoutUnit";
			this.lblTimeoutUnit.AutoSize = true;
			this.lblTimeoutUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblTimeoutUnit.Location = new System.Drawing.Point(142, 7);
			this.lblTimeoutUnit.Name = "lblTimeoutUnit";
			this.lblTimeoutUnit.Size = new System.Drawing.Size(53, 13);
			this.lblTimeoutUnit.TabIndex = 1;
			this.lblTimeoutUnit.Text = "second(s)";
			// 
			// txtTimeout
			// 
			this.txtTimeout.AccessibleName = "txtTimeout";
			this.txtTimeout.Location = new System.Drawing.Point(96, 3);
			this.txtTimeout.Name = "txtTimeout";
			this.txtTimeout.Size = new System.Drawing.Size(40, 20);
			this.txtTimeout.TabIndex = 1;
			// 
			// panFilenamePattern
			// 
			this.panFilenamePattern.AccessibleName = "panFilenamePattern";
			this.panFilenamePattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panFilenamePattern.Controls.Add(this.lblFilenamePattern);
			this.panFilenamePattern.Controls.Add(this.chkUseRegex);
			this.panFilenamePattern.Controls.Add(this.txtFilenamePattern);
			this.panFilenamePattern.Location = new System.Drawing.Point(0, 78);
			this.panFilenamePattern.Margin = new System.Windows.Forms.Padding(0);
			this.panFilenamePattern.MaximumSize = new System.Drawing.Size(707, 26);
			this.panFilenamePattern.Name = "panFilenamePattern";
			this.panFilenamePattern.Size = new System.Drawing.Size(707, 26);
			this.panFilenamePattern.TabIndex = 4;
			// 
			// lblFilenamePattern
			// 
			this.lblFilenamePattern.AccessibleName = "lblFilenamePattern";
			this.lblFilenamePattern.AutoSize = true;
			this.lblFilenamePattern.Location = new System.Drawing.Point(3, 6);
			this.lblFilenamePattern.Name = "lblFilenamePattern";
			this.lblFilenamePattern.Size = new System.Drawing.Size(88, 13);
			this.lblFilenamePattern.TabIndex = 54;
			this.lblFilenamePattern.Text = "Filename pattern:";
			// 
			// chkUseRegex
			// 
			this.chkUseRegex.AccessibleName = "chkUseRegex";
			this.chkUseRegex.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.chkUseRegex.AutoSize = true;
			this.chkUseRegex.Location = new System.Drawing.Point(302, 5);
			this.chkUseRegex.Name = "chkUseRegex";
			this.chkUseRegex.Size = new System.Drawing.Size(117, 17);
			this.chkUseRegex.TabIndex = 1;
			this.chkUseRegex.Text = "Regular Expression";
			this.chkUseRegex.UseVisualStyleBackColor = true;
			// 
			// txtFilenamePattern
			// 
			this.txtFilenamePattern.AccessibleName = "txtFilenamePattern";
			this.txtFilenamePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFilenamePattern.Location = new System.Drawing.Point(96, 3);
			this.txtFilenamePattern.Name = "txtFilenamePattern";
			this.txtFilenamePattern.Size = new System.Drawing.Size(200, 20);
			this.txtFilenamePattern.TabIndex = 0;
			// 
			// panDirectoryPath
			// 
			this.panDirectoryPath.AccessibleName = "panDirectoryPath";
			this.panDirectoryPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panDirectoryPath.Controls.Add(this.btnBrowseDirectory);
			this.panDirectoryPath.Controls.Add(this.lblDirectoryPath);
			this.panDirectoryPath.Controls.Add(this.chkRecursive);
			this.panDirectoryPath.Controls.Add(this.txtDirectoryPath);
			this.panDirectoryPath.Location = new System.Drawing.Point(0, 52);
			this.panDirectoryPath.Margin = new System.Windows.Forms.Padding(0);
			this.panDirectoryPath.MaximumSize = new System.Drawing.Size(707, 26);
			this.panDirectoryPath.Name = "panDirectoryPath";
			this.panDirectoryPath.Size = new System.Drawing.Size(707, 26);
			this.panDirectoryPath.TabIndex = 3;
			// 
			// btnBrowseDirectory
			// 
			this.btnBrowseDirectory.ActionType = ((Almevan.Shared.UI.Presentation.CommonActionType)(Almevan.Shared.UI.Presentation.CommonActionType.Images));
			this.btnBrowseDirectory.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowseDirectory.Location = new System.Drawing.Point(599, 3);
			this.btnBrowseDirectory.Name = "btnBrowseDirectory";
			this.btnBrowseDirectory.Padding = new System.Windows.Forms.Padding(3);
			this.btnBrowseDirectory.Size = new System.Drawing.Size(22, 20);
			this.btnBrowseDirectory.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnBrowseDirectory.TabIndex = 54;
			this.btnBrowseDirectory.TabStop = false;
			this.btnBrowseDirectory.ToolTipDuration = 1500;
			this.btnBrowseDirectory.Click += new System.EventHandler(this.btnBrowseDirectory_Click);
			// 
			// chkRecursive
			// 
			this.chkRecursive.AccessibleName = "chkRecursive";
			this.chkRecursive.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.chkRecursive.AutoSize = true;
			this.chkRecursive.Location = new System.Drawing.Point(630, 5);
			this.chkRecursive.Name = "chkRecursive";
			this.chkRecursive.Size = new System.Drawing.Size(74, 17);
			this.chkRecursive.TabIndex = 51;
			this.chkRecursive.Text = "Recursive";
			this.chkRecursive.UseVisualStyleBackColor = true;
			// 
			// txtDirectoryPath
			// 
			this.txtDirectoryPath.AccessibleName = "txtDirectoryPath";
			this.txtDirectoryPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDirectoryPath.Location = new System.Drawing.Point(96, 3);
			this.txtDirectoryPath.Name = "txtDirectoryPath";
			this.txtDirectoryPath.Size = new System.Drawing.Size(497, 20);
			this.txtDirectoryPath.TabIndex = 0;
			// 
			// lblMethod
			// 
			this.lblMethod.AccessibleName = "lblMethod";
			this.lblMethod.AutoSize = true;
			this.lblMethod.Location = new System.Drawing.Point(32, 6);
			this.lblMethod.Name = "lblMethod";
			this.lblMethod.Size = new System.Drawing.Size(59, 13);
			this.lblMethod.TabIndex = 52;
			this.lblMethod.Text = "Read from:";
			// 
			// lblUsername
			// 
			this.lblUsername.AccessibleName = "lblUsername";
			this.lblUsername.AutoSize = true;
			this.lblUsername.Location = new System.Drawing.Point(33, 7);
			this.lblUsername.Name = "lblUsername";
			this.lblUsername.Size = new System.Drawing.Size(58, 13);
			this.lblUsername.TabIndex = 55;
			this.lblUsername.Text = "Username:";
			// 
			// lblPassword
			// 
			this.lblPassword.AccessibleName = "lblPassword";
			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new System.Drawing.Point(35, 7);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(56, 13);
			this.lblPassword.TabIndex = 56;
			this.lblPassword.Text = "Password:";
			// 
			// txtUsername
			// 
			this.txtUsername.AccessibleName = "txtUsername";
			this.txtUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtUsername.Location = new System.Drawing.Point(96, 3);
			this.txtUsername.MaximumSize = new System.Drawing.Size(200, 20);
			this.txtUsername.Name = "txtUsername";
			this.txtUsername.Size = new System.Drawing.Size(200, 20);
			this.txtUsername.TabIndex = 5;
			// 
			// txtPassword
			// 
			this.txtPassword.AccessibleName = "txtPassword";
			this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPassword.Location = new System.Drawing.Point(96, 3);
			this.txtPassword.MaximumSize = new System.Drawing.Size(200, 20);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(200, 20);
			this.txtPassword.TabIndex = 6;
			// 
			// cboMethod
			// 
			this.cboMethod.AccessibleName = "cboMethod";
			this.cboMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cboMethod.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboMethod.FormattingEnabled = true;
			this.cboMethod.Location = new System.Drawing.Point(96, 3);
			this.cboMethod.MaximumSize = new System.Drawing.Size(200, 0);
			this.cboMethod.Name = "cboMethod";
			this.cboMethod.Size = new System.Drawing.Size(200, 21);
			this.cboMethod.TabIndex = 2;
			// 
			// tlpHl7FileWriterConfiguration
			// 
			this.tlpHl7FileWriterConfiguration.AccessibleName = "tlpHl7FileWriterConfiguration";
			this.tlpHl7FileWriterConfiguration.AutoSize = true;
			this.tlpHl7FileWriterConfiguration.ColumnCount = 1;
			this.tlpHl7FileWriterConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panEncoding, 0, 7);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panMethod, 0, 0);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panFilename, 0, 1);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panUsername, 0, 4);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panPassword, 0, 5);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panTimeout, 0, 6);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panFilenamePattern, 0, 3);
			this.tlpHl7FileWriterConfiguration.Controls.Add(this.panDirectoryPath, 0, 2);
			this.tlpHl7FileWriterConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
			this.tlpHl7FileWriterConfiguration.Location = new System.Drawing.Point(0, 62);
			this.tlpHl7FileWriterConfiguration.Name = "tlpHl7FileWriterConfiguration";
			this.tlpHl7FileWriterConfiguration.RowCount = 8;
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpHl7FileWriterConfiguration.Size = new System.Drawing.Size(707, 208);
			this.tlpHl7FileWriterConfiguration.TabIndex = 1;
			// 
			// panEncoding
			// 
			this.panEncoding.AccessibleName = "panEncoding";
			this.panEncoding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panEncoding.Controls.Add(this.cboEncoding);
			this.panEncoding.Controls.Add(this.lblEncoding);
			this.panEncoding.Location = new System.Drawing.Point(0, 182);
			this.panEncoding.Margin = new System.Windows.Forms.Padding(0);
			this.panEncoding.Name = "panEncoding";
			this.panEncoding.Size = new System.Drawing.Size(707, 26);
			this.panEncoding.TabIndex = 67;
			// 
			// cboEncoding
			// 
			this.cboEncoding.AccessibleName = "cboEncoding";
			this.cboEncoding.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboEncoding.FormattingEnabled = true;
			this.cboEncoding.Location = new System.Drawing.Point(96, 3);
			this.cboEncoding.Name = "cboEncoding";
			this.cboEncoding.SelectedEncoding = null;
			this.cboEncoding.Size = new System.Drawing.Size(200, 21);
			this.cboEncoding.TabIndex = 57;
			// 
			// lblEncoding
			// 
			this.lblEncoding.AccessibleName = "lblEncoding";
			this.lblEncoding.AutoSize = true;
			this.lblEncoding.Location = new System.Drawing.Point(35, 7);
			this.lblEncoding.Name = "lblEncoding";
			this.lblEncoding.Size = new System.Drawing.Size(55, 13);
			this.lblEncoding.TabIndex = 56;
			this.lblEncoding.Text = "Encoding:";
			// 
			// panMethod
			// 
			this.panMethod.AccessibleName = "panMethod";
			this.panMethod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panMethod.Controls.Add(this.cboMethod);
			this.panMethod.Controls.Add(this.lblMethod);
			this.panMethod.Location = new System.Drawing.Point(0, 0);
			this.panMethod.Margin = new System.Windows.Forms.Padding(0);
			this.panMethod.Name = "panMethod";
			this.panMethod.Size = new System.Drawing.Size(707, 26);
			this.panMethod.TabIndex = 63;
			// 
			// panFilename
			// 
			this.panFilename.AccessibleName = "panFilename";
			this.panFilename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panFilename.Controls.Add(this.btnBrowseFilename);
			this.panFilename.Controls.Add(this.txtFilename);
			this.panFilename.Controls.Add(this.lblFilename);
			this.panFilename.Location = new System.Drawing.Point(0, 26);
			this.panFilename.Margin = new System.Windows.Forms.Padding(0);
			this.panFilename.MaximumSize = new System.Drawing.Size(707, 26);
			this.panFilename.Name = "panFilename";
			this.panFilename.Size = new System.Drawing.Size(707, 26);
			this.panFilename.TabIndex = 64;
			// 
			// btnBrowseFilename
			// 
			this.btnBrowseFilename.ActionType = ((Almevan.Shared.UI.Presentation.CommonActionType)(Almevan.Shared.UI.Presentation.CommonActionType.Images));
			this.btnBrowseFilename.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnBrowseFilename.Location = new System.Drawing.Point(677, 3);
			this.btnBrowseFilename.Name = "btnBrowseFilename";
			this.btnBrowseFilename.Padding = new System.Windows.Forms.Padding(3);
			this.btnBrowseFilename.Size = new System.Drawing.Size(22, 20);
			this.btnBrowseFilename.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.btnBrowseFilename.TabIndex = 58;
			this.btnBrowseFilename.TabStop = false;
			this.btnBrowseFilename.ToolTipDuration = 1500;
			this.btnBrowseFilename.Click += new System.EventHandler(this.btnBrowseFilename_Click);
			// 
			// txtFilename
			// 
			this.txtFilename.AccessibleName = "txtFilename";
			this.txtFilename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFilename.Location = new System.Drawing.Point(96, 3);
			this.txtFilename.Name = "txtFilename";
			this.txtFilename.Size = new System.Drawing.Size(575, 20);
			this.txtFilename.TabIndex = 56;
			// 
			// lblFilename
			// 
			this.lblFilename.AccessibleName = "lblFilename";
			this.lblFilename.AutoSize = true;
			this.lblFilename.Location = new System.Drawing.Point(39, 7);
			this.lblFilename.Name = "lblFilename";
			this.lblFilename.Size = new System.Drawing.Size(52, 13);
			this.lblFilename.TabIndex = 55;
			this.lblFilename.Text = "Filename:";
			// 
			// panUsername
			// 
			this.panUsername.AccessibleName = "panUsername";
			this.panUsername.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panUsername.Controls.Add(this.lblUsername);
			this.panUsername.Controls.Add(this.txtUsername);
			this.panUsername.Location = new System.Drawing.Point(0, 104);
			this.panUsername.Margin = new System.Windows.Forms.Padding(0);
			this.panUsername.Name = "panUsername";
			this.panUsername.Size = new System.Drawing.Size(707, 26);
			this.panUsername.TabIndex = 65;
			// 
			// panPassword
			// 
			this.panPassword.AccessibleName = "panPassword";
			this.panPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.panPassword.Controls.Add(this.txtPassword);
			this.panPassword.Controls.Add(this.lblPassword);
			this.panPassword.Location = new System.Drawing.Point(0, 130);
			this.panPassword.Margin = new System.Windows.Forms.Padding(0);
			this.panPassword.Name = "panPassword";
			this.panPassword.Size = new System.Drawing.Size(707, 26);
			this.panPassword.TabIndex = 66;
			// 
			// HL7FileReaderTaskDetailControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tlpHl7FileWriterConfiguration);
			this.Controls.Add(this.tlpWaitConfiguration);
			this.Name = "HL7FileReaderTaskDetailControl";
			this.Size = new System.Drawing.Size(707, 636);
			this.tlpWaitConfiguration.ResumeLayout(false);
			this.tlpWaitConfiguration.PerformLayout();
			this.panWaitAfterEnd.ResumeLayout(false);
			this.panWaitAfterEnd.PerformLayout();
			this.panWaitBeforeStart.ResumeLayout(false);
			this.panWaitBeforeStart.PerformLayout();
			this.panTimeout.ResumeLayout(false);
			this.panTimeout.PerformLayout();
			this.panFilenamePattern.ResumeLayout(false);
			this.panFilenamePattern.PerformLayout();
			this.panDirectoryPath.ResumeLayout(false);
			this.panDirectoryPath.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnBrowseDirectory)).EndInit();
			this.tlpHl7FileWriterConfiguration.ResumeLayout(false);
			this.panEncoding.ResumeLayout(false);
			this.panEncoding.PerformLayout();
			this.panMethod.ResumeLayout(false);
			this.panMethod.PerformLayout();
			this.panFilename.ResumeLayout(false);
			this.panFilename.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.btnBrowseFilename)).EndInit();
			this.panUsername.ResumeLayout(false);
			this.panUsername.PerformLayout();
			this.panPassword.ResumeLayout(false);
			this.panPassword.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		#endregion

		#region Classes - Generic

		#endregion

		#endregion
	}
}
