/*
 * Hosts the de-identification screen: a menu strip above a panel that holds one de-identifier
 * control at a time. Menu clicks are turned into events of IDeIdentificationControlView for the
 * presenter to handle. The presenter calls back through the Show methods and the setters to open
 * dialogs or adjust the menu. The constructor builds the controls before handing the view to the
 * presenter, and Dispose detaches the menu handlers and unregisters the view. Each time the File
 * menu opens, the recent-file submenus are rebuilt from lists that event handlers supply.
 */
using System;
using System.Windows.Forms;
using Almevan.Cloak.Common.Presentation;
using Almevan.CloakXml.Shared.Presentation;
using Almevan.CloakXml.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using ManageWebServiceLicensePresenter = Almevan.Shared.HL7.UI.Presentation.ManageWebServiceLicensePresenter;
using WebServiceStatisticsModel = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsModel;
using WebServiceStatisticsPresenter = Almevan.Shared.HL7.UI.Presentation.WebServiceStatisticsPresenter;

namespace Almevan.CloakXml.Shared
{
	public class DeIdentificationControl : GenericDialogControl, IDeIdentificationControlView
	{
		#region Private Attributes

		#region Presenter

		/// <summary>
		/// Receives this view in the constructor and is told to unregister it in Dispose.
		/// </summary>
		private DeIdentificationControlPresenter _presenter;

		#endregion

		/// <summary>
		/// Designer container, disposed together with the control when it is not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion

		#region Constructors

		public DeIdentificationControl(DeIdentificationControlPresenter presenter)
		{
			_presenter = presenter;

			// The controls are created before RegisterView, so every menu item already exists when
			// the presenter starts using this view.
			InitializeComponent();
			InitializeDisplay();
			_presenter.RegisterView(this, Resource.ResourceManager);
		}

		#endregion

		#region Controller Events Handlers

		/// <summary>
		/// Runs on every opening, so the recent submenus reflect the lists as they are at that
		/// moment. Handlers of each Needed event fill RecentFiles, and MenuUtil.UpdateRecentFiles
		/// turns those entries into items wired to the matching click handler.
		/// </summary>
		private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
		{
			RecentFilesNeededEventArgs eRecentMessages = new RecentFilesNeededEventArgs();
			OnRecentMessages_Needed(eRecentMessages);
			MenuUtil.UpdateRecentFiles(mnuMenuFileRecentMessage, eRecentMessages.RecentFiles, mnuMenuFile_RecentMessage_Clicked, null, null);

			RecentFilesNeededEventArgs eRecentDeIdentificationSettings = new RecentFilesNeededEventArgs();
			OnRecentDeIdentificationSettings_Needed(eRecentDeIdentificationSettings);
			MenuUtil.UpdateRecentFiles(mnuMenuFileRecentDeIdentificationSettings, eRecentDeIdentificationSettings.RecentFiles, mnuMenuFile_RecentDeIdentificationSettings_Clicked, null, null);
		}

		private void mnuMenuFile_RecentMessage_Clicked(object sender, EventArgs e)
		{
			// The clicked item's Tag carries the recent entry and is forwarded as it is; the cast
			// expects the sender to be a ToolStripMenuItem.
			OnRecentMessage_Clicked(new ObjectEventArgs(((ToolStripMenuItem)sender).Tag));
		}

		private void mnuMenuFile_RecentDeIdentificationSettings_Clicked(object sender, EventArgs e)
		{
			OnRecentDeIdentificationSettings_Clicked(new ObjectEventArgs(((ToolStripMenuItem)sender).Tag));
		}

		private void mnuMenuFileNew_Click(object sender, EventArgs e)
		{
			OnNew_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileOpenMessage_Click(object sender, EventArgs e)
		{
			OnOpenMessage_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileOpenDefaultDeIdentificationSettings_Click(object sender, EventArgs e)
		{
			OnOpenDefaultDeIdentificationSettings_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileOpenDeIdentificationSettings_Click(object sender, EventArgs e)
		{
			OnOpenDeIdentificationSettings_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileImportDeIdentificationSettings_Click(object sender, EventArgs e)
		{
			OnImportDeIdentificationSettings_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileSaveDeIdentificationSettings_Click(object sender, EventArgs e)
		{
			OnSaveDeIdentificationSettings_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileSaveAsDeIdentificationSettings_Click(object sender, EventArgs e)
		{
			OnSaveAsDeIdentificationSettings_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileConfigureWebService_Click(object sender, EventArgs e)
		{
			// Unlike the other commands, this passes on the menu item and its original args, so
			// ConfigureWebService_Clicked subscribers see the item as sender, not this control.
			OnConfigureWebService_Clicked(sender, e);
		}

		private void mnuMenuFileDeIdentify_Click(object sender, EventArgs e)
		{
			OnDeIdentify_Clicked(EventArgs.Empty);
		}

		private void mnuMenuFileQuit_Click(object sender, EventArgs e)
		{
			// Errors from closing are logged rather than shown to the user.
			try
			{
				this.CloseForm();
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
		{
			OnOption_Clicked(EventArgs.Empty);
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised just before the recent submenus are rebuilt; handlers supply the entries through
		/// the args' RecentFiles.
		/// </summary>
		public event EventHandler<RecentFilesNeededEventArgs> RecentMessages_Needed;
		public event EventHandler<RecentFilesNeededEventArgs> RecentDeIdentificationSettings_Needed;

		/// <summary>
		/// Raised when a recent entry is chosen, with that item's Tag in the args.
		/// </summary>
		public event EventHandler<ObjectEventArgs> RecentMessage_Clicked;
		public event EventHandler<ObjectEventArgs> RecentDeIdentificationSettings_Clicked;

		/// <summary>
		/// Plain menu commands, raised with this control as sender and empty args;
		/// ConfigureWebService_Clicked is the exception, as noted at its handler.
		/// </summary>
		public event EventHandler<EventArgs> New_Clicked;
		public event EventHandler<EventArgs> OpenMessage_Clicked;
		public event EventHandler<EventArgs> OpenDefaultDeIdentificationSettings_Clicked;
		public event EventHandler<EventArgs> OpenDeIdentificationSettings_Clicked;
		public event EventHandler<EventArgs> ImportDeIdentificationSettings_Clicked;
		public event EventHandler<EventArgs> SaveDeIdentificationSettings_Clicked;
		public event EventHandler<EventArgs> SaveAsDeIdentificationSettings_Clicked;
		public event EventHandler<EventArgs> ConfigureWebService_Clicked;
		public event EventHandler<EventArgs> DeIdentify_Clicked;
		public event EventHandler<EventArgs> Option_Clicked;

		#endregion

		#region Public Methods

		public DeIdentifierControlPresenter ShowDeIdentifier()
		{
			// Uses this control itself as the host, while the web-service and option dialogs below
			// are opened against TopForm.
			return NavigationManager.Instance.ShowDeIdentifier(this);
		}

		/// <summary>
		/// Set-only; controls whether the web-service configuration item can be clicked.
		/// </summary>
		public bool CloakWebServiceEnabled
		{
			set
			{
				this.mnuMenuFileConfigureWebService.Enabled = value;
			}
		}

		public bool CloakWebServiceVisible
		{
			set
			{
				this.mnuMenuFileConfigureWebService.Visible = value;
				// The second separator stays visible while either neighbouring command is visible.
				// For example, hiding the web-service item while De-identify is still visible
				// keeps the separator, and hiding both removes it.
				this.mnuMenuFileSeparator2.Visible = value || this.mnuMenuFileDeIdentify.Visible;
			}
		}

		public ConfigureWebServicePresenter ShowConfigureWebService(ConfigureWebServiceModel data)
		{
			// Uses the NavigationManager from Almevan.Cloak.Common, not the one in this namespace.
			return Almevan.Cloak.Common.NavigationManager.Instance.ShowConfigureWebService(data, this.TopForm);
		}

		public WebServiceStatisticsPresenter ShowWebServiceStatistics(WebServiceStatisticsModel data)
		{
			return Almevan.Cloak.Common.NavigationManager.Instance.ShowWebServiceStatistics(data, this.TopForm);
		}

		public ManageWebServiceLicensePresenter ShowManageWebServiceLicense(ConfigureWebServiceModel data)
		{
			return Almevan.Cloak.Common.NavigationManager.Instance.ShowManageWebServiceLicense(data, this.TopForm);
		}

		public OptionPresenter ShowOption()
		{
			return NavigationManager.Instance.ShowOption(this.TopForm);
		}

		internal void AddDeIdentifierControl(DeIdentifierControl control)
		{
			// The controls are copied into a list first, because disposing a child removes it from
			// panMain.Controls, which would change the collection during enumeration.
			foreach (Control item in CollectionUtil.GetListFromEnumerator<Control>(this.panMain.Controls.GetEnumerator()))
			{
				item.Dispose();
			}
			// After clearing, the panel holds only the new control, docked to fill its whole area.
			this.panMain.Controls.Clear();
			control.Dock = DockStyle.Fill;
			this.panMain.Controls.Add(control);
		}

		#endregion

		#region Event Invocations

		protected void OnRecentMessages_Needed(RecentFilesNeededEventArgs e)
		{
			if (RecentMessages_Needed != null)
			{
				RecentMessages_Needed(this, e);
			}
		}

		protected void OnRecentDeIdentificationSettings_Needed(RecentFilesNeededEventArgs e)
		{
			if (RecentDeIdentificationSettings_Needed != null)
			{
				RecentDeIdentificationSettings_Needed(this, e);
			}
		}

		protected void OnRecentMessage_Clicked(ObjectEventArgs e)
		{
			if (RecentMessage_Clicked != null)
			{
				RecentMessage_Clicked(this, e);
			}
		}

		protected void OnRecentDeIdentificationSettings_Clicked(ObjectEventArgs e)
		{
			if (RecentDeIdentificationSettings_Clicked != null)
			{
				RecentDeIdentificationSettings_Clicked(this, e);
			}
		}

		protected void OnNew_Clicked(EventArgs e)
		{
			if (New_Clicked != null)
			{
				New_Clicked(this, e);
			}
		}

		protected void OnOpenMessage_Clicked(EventArgs e)
		{
			if (OpenMessage_Clicked != null)
			{
				OpenMessage_Clicked(this, e);
			}
		}

		protected void OnOpenDefaultDeIdentificationSettings_Clicked(EventArgs e)
		{
			if (OpenDefaultDeIdentificationSettings_Clicked != null)
			{
				OpenDefaultDeIdentificationSettings_Clicked(this, e);
			}
		}

		protected void OnOpenDeIdentificationSettings_Clicked(EventArgs e)
		{
			if (OpenDeIdentificationSettings_Clicked != null)
			{
				OpenDeIdentificationSettings_Clicked(this, e);
			}
		}

		protected void OnImportDeIdentificationSettings_Clicked(EventArgs e)
		{
			if (ImportDeIdentificationSettings_Clicked != null)
			{
				ImportDeIdentificationSettings_Clicked(this, e);
			}
		}

		protected void OnSaveDeIdentificationSettings_Clicked(EventArgs e)
		{
			if (SaveDeIdentificationSettings_Clicked != null)
			{
				SaveDeIdentificationSettings_Clicked(this, e);
			}
		}

		protected void OnSaveAsDeIdentificationSettings_Clicked(EventArgs e)
		{
			if (SaveAsDeIdentificationSettings_Clicked != null)
			{
				SaveAsDeIdentificationSettings_Clicked(this, e);
			}
		}

		protected void OnConfigureWebService_Clicked(object sender, EventArgs e)
		{
			if (ConfigureWebService_Clicked != null)
			{
				ConfigureWebService_Clicked(sender, e);
			}
		}

		protected void OnDeIdentify_Clicked(EventArgs e)
		{
			if (DeIdentify_Clicked != null)
			{
				DeIdentify_Clicked(this, e);
			}
		}

		protected void OnOption_Clicked(EventArgs e)
		{
			if (Option_Clicked != null)
			{
				Option_Clicked(this, e);
			}
		}

		#endregion

		#region Private methods

		private void InitializeDisplay()
		{
			// Menus are drawn by the shared MenuRenderer instance instead of the default renderer.
			this.mnuMenu.Renderer = MenuRenderer.Instance;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are detached from the recent submenus and the menu items, and then the
				// presenter drops this view. Any error here is swallowed, so the container and the
				// base control are still disposed.
				try
				{
					MenuUtil.UnbindEvent(mnuMenuFileRecentMessage, mnuMenuFile_RecentMessage_Clicked);
					MenuUtil.UnbindEvent(mnuMenuFileRecentDeIdentificationSettings, mnuMenuFile_RecentDeIdentificationSettings_Clicked);

					this.mnuMenuFile.DropDownOpening -= mnuMenuFile_DropDownOpening;
					this.mnuMenuFileNew.Click -= mnuMenuFileNew_Click;
					this.mnuMenuFileOpenMessage.Click -= mnuMenuFileOpenMessage_Click;
					this.mnuMenuFileOpenDefaultDeIdentificationSettings.Click -= mnuMenuFileOpenDefaultDeIdentificationSettings_Click;
					this.mnuMenuFileOpenDeIdentificationSettings.Click -= mnuMenuFileOpenDeIdentificationSettings_Click;
					this.mnuMenuFileSaveDeIdentificationSettings.Click -= mnuMenuFileSaveDeIdentificationSettings_Click;
					this.mnuMenuFileSaveAsDeIdentificationSettings.Click -= mnuMenuFileSaveAsDeIdentificationSettings_Click;
					this.mnuMenuFileConfigureWebService.Click -= mnuMenuFileConfigureWebService_Click;
					this.mnuMenuFileDeIdentify.Click -= mnuMenuFileDeIdentify_Click;
					this.mnuMenuFileQuit.Click -= mnuMenuFileQuit_Click;
					this.mnuMenuToolsOptions.Click -= mnuMenuToolsOptions_Click;

					if (_presenter != null)
					{
						_presenter.UnregisterView();
					}
				}
				catch { }
				if (components != null)
				{
					components.Dispose();
				}
			}
			// Base disposal runs whether or not disposing is true.
			base.Dispose(disposing);
		}

		#region Windows controller generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mnuMenu = new System.Windows.Forms.MenuStrip();
            this.mnuMenuFile = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenDefaultDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileOpenMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileImportDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSaveAsDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileConfigureWebService = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileDeIdentify = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileRecentDeIdentificationSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileRecentMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuFileSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMenuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMenuTools = new Almevan.Shared.UI.ImageToolStripMenuItem();
            this.mnuMenuToolsOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.panMain = new System.Windows.Forms.Panel();
            this.mnuMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuMenu
            // 
            this.mnuMenu.AccessibleName = "mnuMenu";
            this.mnuMenu.AutoSize = false;
            this.mnuMenu.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.mnuMenu.GripMargin = new System.Windows.Forms.Padding(0);
            this.mnuMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFile,
            this.mnuMenuTools});
            this.mnuMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mnuMenu.Location = new System.Drawing.Point(0, 0);
            this.mnuMenu.Name = "mnuMenu";
            this.mnuMenu.Padding = new System.Windows.Forms.Padding(0);
            this.mnuMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.mnuMenu.Size = new System.Drawing.Size(1008, 20);
            this.mnuMenu.TabIndex = 6;
            this.mnuMenu.Text = "menuStrip1";
            // 
            // mnuMenuFile
            // 
            this.mnuMenuFile.AccessibleName = "mnuMenuFile";
            this.mnuMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileNew,
            this.mnuMenuFileOpen,
            this.mnuMenuFileImportDeIdentificationSettings,
            this.mnuMenuFileSaveDeIdentificationSettings,
            this.mnuMenuFileSaveAsDeIdentificationSettings,
            this.mnuMenuFileSeparator1,
            this.mnuMenuFileConfigureWebService,
            this.mnuMenuFileDeIdentify,
            this.mnuMenuFileSeparator2,
            this.mnuMenuFileRecentDeIdentificationSettings,
            this.mnuMenuFileRecentMessage,
            this.mnuMenuFileSeparator3,
            this.mnuMenuFileQuit});
            this.mnuMenuFile.Name = "mnuMenuFile";
            this.mnuMenuFile.Size = new System.Drawing.Size(56, 20);
            this.mnuMenuFile.Text = "FILE";
            this.mnuMenuFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mnuMenuFile.DropDownOpening += new System.EventHandler(this.mnuMenuFile_DropDownOpening);
            // 
            // mnuMenuFileNew
            // 
            this.mnuMenuFileNew.AccessibleName = "mnuMenuFileNew";
            this.mnuMenuFileNew.Name = "mnuMenuFileNew";
            this.mnuMenuFileNew.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileNew.Text = "New";
            this.mnuMenuFileNew.Click += new System.EventHandler(this.mnuMenuFileNew_Click);
            // 
            // mnuMenuFileOpen
            // 
            this.mnuMenuFileOpen.AccessibleName = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuFileOpenDefaultDeIdentificationSettings,
            this.mnuMenuFileOpenDeIdentificationSettings,
            this.mnuMenuFileOpenMessage});
            this.mnuMenuFileOpen.Name = "mnuMenuFileOpen";
            this.mnuMenuFileOpen.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileOpen.Text = "Open";
            // 
            // mnuMenuFileOpenDefaultDeIdentificationSettings
            // 
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.AccessibleName = "mnuMenuFileOpenDefaultDeIdentificationSettings";
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Name = "mnuMenuFileOpenDefaultDeIdentificationSettings";
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Size = new System.Drawing.Size(175, 22);
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Text = "Default De-id Rules";
            this.mnuMenuFileOpenDefaultDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileOpenDefaultDeIdentificationSettings_Click);
            // 
            // mnuMenuFileOpenDeIdentificationSettings
            // 
            this.mnuMenuFileOpenDeIdentificationSettings.AccessibleName = "mnuMenuFileOpenDeIdentificationSettings";
            this.mnuMenuFileOpenDeIdentificationSettings.Name = "mnuMenuFileOpenDeIdentificationSettings";
            this.mnuMenuFileOpenDeIdentificationSettings.Size = new System.Drawing.Size(175, 22);
            this.mnuMenuFileOpenDeIdentificationSettings.Text = "De-id Rules...";
            this.mnuMenuFileOpenDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileOpenDeIdentificationSettings_Click);
            // 
            // mnuMenuFileOpenMessage
            // 
            this.mnuMenuFileOpenMessage.AccessibleName = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Name = "mnuMenuFileOpenMessage";
            this.mnuMenuFileOpenMessage.Size = new System.Drawing.Size(175, 22);
            this.mnuMenuFileOpenMessage.Text = "Messages...";
            this.mnuMenuFileOpenMessage.Click += new System.EventHandler(this.mnuMenuFileOpenMessage_Click);
            // 
            // mnuMenuFileImportDeIdentificationSettings
            // 
            this.mnuMenuFileImportDeIdentificationSettings.AccessibleName = "mnuMenuFileImportDeIdentificationSettings";
            this.mnuMenuFileImportDeIdentificationSettings.Name = "mnuMenuFileImportDeIdentificationSettings";
            this.mnuMenuFileImportDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileImportDeIdentificationSettings.Text = "Import De-id Rules...";
            this.mnuMenuFileImportDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileImportDeIdentificationSettings_Click);
            // 
            // mnuMenuFileSaveDeIdentificationSettings
            // 
            this.mnuMenuFileSaveDeIdentificationSettings.AccessibleName = "mnuMenuFileSaveDeIdentificationSettings";
            this.mnuMenuFileSaveDeIdentificationSettings.Name = "mnuMenuFileSaveDeIdentificationSettings";
            this.mnuMenuFileSaveDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileSaveDeIdentificationSettings.Text = "Save De-id Rules";
            this.mnuMenuFileSaveDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileSaveDeIdentificationSettings_Click);
            // 
            // mnuMenuFileSaveAsDeIdentificationSettings
            // 
            this.mnuMenuFileSaveAsDeIdentificationSettings.AccessibleName = "mnuMenuFileSaveAsDeIdentificationSettings";
            this.mnuMenuFileSaveAsDeIdentificationSettings.Name = "mnuMenuFileSaveAsDeIdentificationSettings";
            this.mnuMenuFileSaveAsDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileSaveAsDeIdentificationSettings.Text = "Save De-id Rules As...";
            this.mnuMenuFileSaveAsDeIdentificationSettings.Click += new System.EventHandler(this.mnuMenuFileSaveAsDeIdentificationSettings_Click);
            // 
            // mnuMenuFileSeparator1
            // 
            this.mnuMenuFileSeparator1.AccessibleName = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Name = "mnuMenuFileSeparator1";
            this.mnuMenuFileSeparator1.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuMenuFileConfigureWebService
            // 
            this.mnuMenuFileConfigureWebService.AccessibleName = "mnuMenuFileConfigureWebService";
            this.mnuMenuFileConfigureWebService.Name = "mnuMenuFileConfigureWebService";
            this.mnuMenuFileConfigureWebService.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileConfigureWebService.Text = "Configure WebService...";
            this.mnuMenuFileConfigureWebService.Click += new System.EventHandler(this.mnuMenuFileConfigureWebService_Click);
            // 
            // mnuMenuFileDeIdentify
            // 
            this.mnuMenuFileDeIdentify.AccessibleName = "mnuMenuFileDeIdentify";
            this.mnuMenuFileDeIdentify.Name = "mnuMenuFileDeIdentify";
            this.mnuMenuFileDeIdentify.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileDeIdentify.Text = "De-identify...";
            this.mnuMenuFileDeIdentify.Click += new System.EventHandler(this.mnuMenuFileDeIdentify_Click);
            // 
            // mnuMenuFileSeparator2
            // 
            this.mnuMenuFileSeparator2.AccessibleName = "mnuMenuFileSeparator2";
            this.mnuMenuFileSeparator2.Name = "mnuMenuFileSeparator2";
            this.mnuMenuFileSeparator2.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuMenuFileRecentDeIdentificationSettings
            // 
            this.mnuMenuFileRecentDeIdentificationSettings.AccessibleName = "mnuMenuFileRecentDeIdentificationSettings";
            this.mnuMenuFileRecentDeIdentificationSettings.Name = "mnuMenuFileRecentDeIdentificationSettings";
            this.mnuMenuFileRecentDeIdentificationSettings.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileRecentDeIdentificationSettings.Text = "Recent De-id Rules";
            // 
            // mnuMenuFileRecentMessage
            // 
            this.mnuMenuFileRecentMessage.AccessibleName = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Name = "mnuMenuFileRecentMessage";
            this.mnuMenuFileRecentMessage.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileRecentMessage.Text = "Recent Messages";
            // 
            // mnuMenuFileSeparator3
            // 
            this.mnuMenuFileSeparator3.AccessibleName = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Name = "mnuMenuFileSeparator3";
            this.mnuMenuFileSeparator3.Size = new System.Drawing.Size(197, 6);
            // 
            // mnuMenuFileQuit
            // 
            this.mnuMenuFileQuit.AccessibleName = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Name = "mnuMenuFileQuit";
            this.mnuMenuFileQuit.Size = new System.Drawing.Size(200, 22);
            this.mnuMenuFileQuit.Text = "Close";
            this.mnuMenuFileQuit.Click += new System.EventHandler(this.mnuMenuFileQuit_Click);
            // 
            // mnuMenuTools
            // 
            this.mnuMenuTools.AccessibleName = "mnuMenuTools";
            this.mnuMenuTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMenuToolsOptions});
            this.mnuMenuTools.Name = "mnuMenuTools";
            this.mnuMenuTools.Size = new System.Drawing.Size(72, 20);
            this.mnuMenuTools.Text = "TOOLS";
            this.mnuMenuTools.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mnuMenuToolsOptions
            // 
            this.mnuMenuToolsOptions.AccessibleName = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Name = "mnuMenuToolsOptions";
            this.mnuMenuToolsOptions.Size = new System.Drawing.Size(125, 22);
            this.mnuMenuToolsOptions.Text = "Options...";
            this.mnuMenuToolsOptions.Click += new System.EventHandler(this.mnuMenuToolsOptions_Click);
            // 
            // panMain
            // 
            this.panMain.AccessibleName = "panMain";
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 20);
            this.panMain.Name = "panMain";
            this.panMain.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.panMain.Size = new System.Drawing.Size(1008, 690);
            this.panMain.TabIndex = 7;
            // 
            // DeIdentificationControl
            // 
            this.AccessibleName = "DeIdentificationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.mnuMenu);
            this.Name = "DeIdentificationControl";
            this.Size = new System.Drawing.Size(1008, 710);
            this.mnuMenu.ResumeLayout(false);
            this.mnuMenu.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// Strip holding the File and Tools menus.
        /// </summary>
        private System.Windows.Forms.MenuStrip mnuMenu;
        private ImageToolStripMenuItem mnuMenuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpen;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveDeIdentificationSettings;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator1;
        /// <summary>
        /// The children of this item and the next are regenerated each time the File menu opens.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileRecentMessage;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileRecentDeIdentificationSettings;
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileQuit;
        private ImageToolStripMenuItem mnuMenuTools;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuToolsOptions;
        /// <summary>
        /// Hosts the current de-identifier control, which AddDeIdentifierControl replaces.
        /// </summary>
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileNew;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileConfigureWebService;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileDeIdentify;
        /// <summary>
        /// CloakWebServiceVisible ties the visibility of this separator to the two items above it.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator mnuMenuFileSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileSaveAsDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileOpenDefaultDeIdentificationSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuMenuFileImportDeIdentificationSettings;


		#endregion
	}
}
