/*
 * Shows two field tables side by side in a dialog, each in a read-only grid under a header that
 * gives a document name and an entry count, and turns user actions into events for listeners. The
 * presenter passed to the constructor is registered on the first idle pass after the form loads
 * and unregistered in Dispose. Data arrives through the FieldTableDifferencesData setter, which
 * relabels and rebinds both grids. Both grids share one context menu. It opens only when the
 * clicked grid has a selected row, and its item raises ViewExample_Clicked with that row's bound
 * item.
 */
using System;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared
{
	public class FieldTableDifferences : BaseForm, IFieldTableDifferencesView
	{
		#region ivars

			/// <summary>
			/// Used at two points in the form's life: RegisterView on the first idle after load,
			/// and UnregisterView in Dispose.
			/// </summary>
			private FieldTableDifferencesPresenter _presenter;

			/// <summary>
			/// Backing store for FieldTableDifferencesData. It stays null until the setter has been
			/// called once.
			/// </summary>
			private FieldTableDifferencesModel _fieldTableDifferences;

		#endregion Ivars

		#region Events
			/// <summary>
			/// Event that is fired when the show data different checkbox is changed.
			/// </summary>
			public event EventHandler<EventArgs> ShowDataDifferencesOnly_CheckChanged;
			/// <summary>
			/// Event that is fired when a close request is done.
			/// </summary>
			public event EventHandler<EventArgs> Close_Clicked;

			/// <summary>
			/// Event is fired when a request to view an example is requested.
			/// </summary>
			public event EventHandler<ObjectEventArgs> ViewExample_Clicked;
		#endregion Events

		#region Public Methods

			/// <summary>
			/// Constructs an instance of <see cref="FieldTableDifferences"/>.
			/// </summary>
			/// <param name="presenter">The <see cref="FieldTableDifferencesPresenter"/> to use for <see cref="IFieldTableDifferencesView"/>.</param>
			public FieldTableDifferences(FieldTableDifferencesPresenter presenter)
			{
				_presenter = presenter;

				InitializeComponent();
				// ctxMenu is only created inside InitializeComponent, so this assignment must come
				// after that call.
				ctxMenu.Renderer = MenuRenderer.Instance;

			}
		#endregion Public Methods

		#region Protected Methods

			protected override void OnLoad(EventArgs e)
			{
				base.OnLoad(e);
				// Registration waits for Application.Idle, so it runs only after the messages
				// pending from loading have been processed.
				Application.Idle += View_Load;
			}
		#endregion Protected Methods

		#region Event Handlers
			/// <summary>
			/// Called before the form is to be shown.
			/// </summary>
			/// <param name="sender">The sender of the event.</param>
			/// <param name="e">The (empty) event arguments.</param>
				private void View_Load(object sender, EventArgs e)
				{
					// Idle fires again every time the queue empties, so the handler detaches
					// itself first. This makes RegisterView run exactly once.
					Application.Idle -= View_Load;
					_presenter.RegisterView(this, Resource.ResourceManager);
				}

		/// <summary>
		/// Called when the Close button is clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The (empty) event arguments.</param>
			private void btnClose_Click(object sender, EventArgs e)
			{
				// The button does not close the form itself; closing happens only if a
				// Close_Clicked subscriber acts on it.
				OnClose_Clicked(sender, e);
			}

		/// <summary>
		/// Called when the show different data only is clicked.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The (empty) event arguments.</param>
			private void chkShowDataDifferencesOnly_CheckedChanged(object sender, EventArgs e)
			{
				OnShowDataDifferencesOnly_CheckChanged(sender, e);
			}

			/// <summary>
			/// Called when the user click on the "View Example" contextual menu.
			/// </summary>
			/// <param name="sender">The sender of the event.</param>
			/// <param name="e">The (empty) event arguments.</param>
			private void ctxMenuViewExample_Click(object sender, EventArgs e)
			{
				try
				{
					// The menu is shared by both grids, and SourceControl identifies the grid it
					// was opened on.
					if (ctxMenu.SourceControl is CxGridView)
					{
						var grid = (CxGridView)ctxMenu.SourceControl;

						// Set the item to view
						var itemToView = (grid == grdReferenceFields) ? grdReferenceFields.SelectedDataBoundItem : grdComparedFields.SelectedDataBoundItem;
						// For example, right-clicking a row in grdComparedFields sends that grid's
						// SelectedDataBoundItem, which is the row's entry from TableEntries2.
						OnViewExample_Clicked(this, new ObjectEventArgs(itemToView));
					}
				}
				catch (Exception ex)
				{
					// Failures are logged and swallowed so that a menu click cannot bring down the
					// dialog.
					ErrorUtil.LogError(ex);
				}
			}

			/// <summary>
			/// Called when the contextual menu is opening.
			/// </summary>
			/// <param name="sender">The sender of the event.</param>
			/// <param name="e">The cancelable event arguments.</param>
			private void ctxMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
			{
				try
				{
					// The menu is cancelled when it was opened over anything other than a
					// CxGridView, or when that grid has no selected row. So right-clicking a grid
					// with nothing selected shows no menu.
					e.Cancel = (ctxMenu.SourceControl is CxGridView) ? ((CxGridView)ctxMenu.SourceControl).SelectedDataBoundItem == null : true;
				}
				catch (Exception ex)
				{
					ErrorUtil.LogError(ex);
				}
			}
			#endregion Event Handlers

		#region Implementation of IFieldTableDifferencesView

		/// <summary>
		/// Gets/Sets the field table differences.
		/// </summary>
		public FieldTableDifferencesModel FieldTableDifferencesData
		{
			get { return _fieldTableDifferences; }
			set
			{
				// Precondition: value and both of its TableEntries collections must be non-null,
				// because they are dereferenced below without checks.
				_fieldTableDifferences = value;

				// The resource text is formatted with the document name as argument 0 and the
				// entry count as argument 1. For example, a null LibraryDocument1 with 12 entries
				// formats with "Left" and 12.
				string strSpecificationName = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFieldTableDifferences_SpecificationDefinitionName");
				lblReferenceSpecificationName.Text = string.Format(strSpecificationName,
				                                      _fieldTableDifferences.LibraryDocument1 != null ? _fieldTableDifferences.LibraryDocument1.Name : "Left",
				                                      _fieldTableDifferences.TableEntries1.Count);

				lblComparedSpecificationName.Text = string.Format(strSpecificationName,
					                                      _fieldTableDifferences.LibraryDocument2 != null ? _fieldTableDifferences.LibraryDocument2.Name : "Right",
					                                      _fieldTableDifferences.TableEntries2.Count);

				// Each assignment wraps the collections in new BindingSources, which rebinds the
				// grids. AutoGenerateColumns is off, so only the Value column is shown.
				grdReferenceFields.DataSource = new BindingSource { DataSource = _fieldTableDifferences.TableEntries1 };
				grdComparedFields.DataSource = new BindingSource { DataSource = _fieldTableDifferences.TableEntries2 };
			}
		}

		/// <summary>
		/// Gets or sets the tab title of the data sample tab.
		/// </summary>
		public string Title
		{
			// This sets the text of the data-samples tab, not the window caption.
			get { return tabPageDataSamples.Text; }
			set { tabPageDataSamples.Text = value; }
		}

		/// <summary>
		/// Gets a value indicating if we should show only the data differences.
		/// </summary>
		public bool ShowDataDifferencesOnly
		{
			// The checkbox starts checked in InitializeComponent, so this reads true until the
			// user unticks it.
			get { return chkShowDataDifferencesOnly.Checked; }
		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		public void CloseFieldTableDifferences()
		{
			// Closing can be driven from outside through the interface, whereas the Close button
			// only raises Close_Clicked.
			Close();
		}
		#endregion Implementation of IFieldTableDifferencesView

		#region OnEvents

			/// <summary>
			/// Called when the show data differences only is changed.
			/// </summary>
			protected void OnShowDataDifferencesOnly_CheckChanged(object sender, EventArgs e)
			{
				// Listeners are invoked only when at least one has subscribed.
				if (ShowDataDifferencesOnly_CheckChanged != null)
					ShowDataDifferencesOnly_CheckChanged(sender, e);
			}

			/// <summary>
			/// Called when the close button is clicked.
			/// </summary>
			protected void OnClose_Clicked(object sender, EventArgs e)
			{
				if (Close_Clicked != null)
					Close_Clicked(sender, e);
			}

			/// <summary>
			/// When the view example contextual menu is clicked.
			/// </summary>
			protected void OnViewExample_Clicked(object sender, ObjectEventArgs e)
			{
				if (ViewExample_Clicked != null)
					ViewExample_Clicked(sender, e);
			}
		#endregion OnEvents


		#region Component Designer generated code

			/// <summary>
			/// Required designer variable.
			/// </summary>
			private System.ComponentModel.IContainer components;

			/// <summary>
			/// Disposes resources used by this form.
			/// </summary>
			/// <param name="disposing">True to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
			protected override void Dispose(bool disposing)
			{
				if (disposing)
				{
					try
					{
						// The designer-wired handlers are detached before the presenter is
						// released. Any exception here is swallowed so that components and the
						// base class are still disposed.
						btnClose.Click -= btnClose_Click;
						chkShowDataDifferencesOnly.CheckedChanged -= chkShowDataDifferencesOnly_CheckedChanged;
						ctxMenu.Opening -= ctxMenu_Opening;
						ctxMenuViewExample.Click -= ctxMenuViewExample_Click;

						if (_presenter != null)
							_presenter.UnregisterView();
					}
					// ReSharper disable once EmptyGeneralCatchClause
					catch
					{
						// What else can we do?!?
					}

					// ctxMenu was constructed with this container, so disposing the container also
					// disposes the menu.
					if (components != null)
						components.Dispose();
				}

				base.Dispose(disposing);
			}

			/// <summary>
			/// Required method for Designer support - do not modify
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				this.components = new System.ComponentModel.Container();
                Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnLeftValue = new Telerik.WinControls.UI.GridViewTextBoxColumn();
                Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnRightValue = new Telerik.WinControls.UI.GridViewTextBoxColumn();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldTableDifferences));
                this.btnClose = new Almevan.Shared.UI.Button();
                this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                this.grdReferenceFields = new Almevan.Shared.UI.CxGridView();
                this.ctxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
                this.ctxMenuViewExample = new System.Windows.Forms.ToolStripMenuItem();
                this.lblComparedSpecificationName = new System.Windows.Forms.Label();
                this.grdComparedFields = new Almevan.Shared.UI.CxGridView();
                this.lblReferenceSpecificationName = new System.Windows.Forms.Label();
                this.panActions = new System.Windows.Forms.Panel();
                this.chkShowDataDifferencesOnly = new System.Windows.Forms.CheckBox();
                this.tabControl = new Almevan.Shared.UI.TabControl();
                this.tabPageDataSamples = new Almevan.Shared.UI.TabPage();
                this.panTop = new System.Windows.Forms.Panel();
                this.tableLayoutPanel.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.grdReferenceFields)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.grdReferenceFields.MasterTemplate)).BeginInit();
                this.ctxMenu.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.grdComparedFields)).BeginInit();
                ((System.ComponentModel.ISupportInitialize)(this.grdComparedFields.MasterTemplate)).BeginInit();
                this.panActions.SuspendLayout();
                this.tabControl.SuspendLayout();
                this.tabPageDataSamples.SuspendLayout();
                this.SuspendLayout();
                // 
                // btnClose
                // 
                this.btnClose.AccessibleName = "btnClose";
                this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
                this.btnClose.BackColor = System.Drawing.Color.White;
                this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
                this.btnClose.FlatAppearance.BorderSize = 0;
                this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                this.btnClose.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.btnClose.ForeColor = System.Drawing.Color.White;
                this.btnClose.Location = new System.Drawing.Point(573, 8);
                this.btnClose.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
                this.btnClose.Name = "btnClose";
                this.btnClose.Size = new System.Drawing.Size(74, 24);
                this.btnClose.TabIndex = 0;
                this.btnClose.Text = "Close";
                this.btnClose.UseVisualStyleBackColor = true;
                this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
                // 
                // tableLayoutPanel
                // 
                this.tableLayoutPanel.AccessibleName = "tableLayoutPanel";
                this.tableLayoutPanel.ColumnCount = 2;
                this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
                this.tableLayoutPanel.Controls.Add(this.grdReferenceFields, 0, 1);
                this.tableLayoutPanel.Controls.Add(this.lblComparedSpecificationName, 1, 0);
                this.tableLayoutPanel.Controls.Add(this.grdComparedFields, 1, 1);
                this.tableLayoutPanel.Controls.Add(this.lblReferenceSpecificationName, 0, 0);
                this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.tableLayoutPanel.Name = "tableLayoutPanel";
                this.tableLayoutPanel.RowCount = 2;
                this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
                this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 136F));
                this.tableLayoutPanel.Size = new System.Drawing.Size(647, 361);
                this.tableLayoutPanel.TabIndex = 1;
                // 
                // grdReferenceFields
                // 
                this.grdReferenceFields.AccessibleName = "grdReferenceFields";
                this.grdReferenceFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
                this.grdReferenceFields.ContextMenuStrip = this.ctxMenu;
                this.grdReferenceFields.Dock = System.Windows.Forms.DockStyle.Fill;
                this.grdReferenceFields.DrawBorders = true;
                this.grdReferenceFields.Location = new System.Drawing.Point(3, 38);
                this.grdReferenceFields.MasterTemplate.AllowAddNewRow = false;
                this.grdReferenceFields.MasterTemplate.AllowCellContextMenu = false;
                this.grdReferenceFields.MasterTemplate.AllowColumnChooser = false;
                this.grdReferenceFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
                this.grdReferenceFields.MasterTemplate.AllowColumnReorder = false;
                this.grdReferenceFields.MasterTemplate.AllowDeleteRow = false;
                this.grdReferenceFields.MasterTemplate.AllowEditRow = false;
                this.grdReferenceFields.MasterTemplate.AllowRowResize = false;
                this.grdReferenceFields.MasterTemplate.AutoGenerateColumns = false;
                this.grdReferenceFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
                gridViewTextBoxColumnLeftValue.FieldName = "Value";
                gridViewTextBoxColumnLeftValue.HeaderText = "VALUE";
                gridViewTextBoxColumnLeftValue.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
                gridViewTextBoxColumnLeftValue.Name = "Value";
                gridViewTextBoxColumnLeftValue.Width = 316;
                this.grdReferenceFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumnLeftValue});
                this.grdReferenceFields.MasterTemplate.EnableFiltering = true;
                this.grdReferenceFields.MasterTemplate.EnableGrouping = false;
                this.grdReferenceFields.MasterTemplate.ShowFilteringRow = false;
                this.grdReferenceFields.MasterTemplate.ShowHeaderCellButtons = true;
                this.grdReferenceFields.MasterTemplate.ShowRowHeaderColumn = false;
                this.grdReferenceFields.Name = "grdReferenceFields";
                this.grdReferenceFields.ShowHeaderCellButtons = true;
                this.grdReferenceFields.Size = new System.Drawing.Size(317, 320);
                this.grdReferenceFields.TabIndex = 0;
                this.grdReferenceFields.Text = "cxGridView1";
                this.grdReferenceFields.ThemeName = "AlmevanTheme";
                // 
                // ctxMenu
                // 
                this.ctxMenu.AccessibleName = "ctxMenu";
                this.ctxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuViewExample});
                this.ctxMenu.Name = "ctxMenu";
                this.ctxMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
                this.ctxMenu.Size = new System.Drawing.Size(147, 26);
                this.ctxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ctxMenu_Opening);
                // 
                // ctxMenuViewExample
                // 
                this.ctxMenuViewExample.AccessibleName = "ctxMenuViewExample";
                this.ctxMenuViewExample.Name = "ctxMenuViewExample";
                this.ctxMenuViewExample.Size = new System.Drawing.Size(146, 22);
                this.ctxMenuViewExample.Text = "View Example";
                this.ctxMenuViewExample.Click += new System.EventHandler(this.ctxMenuViewExample_Click);
                // 
                // lblComparedSpecificationName
                // 
                this.lblComparedSpecificationName.AccessibleName = "lblRightSpecificationName";
                this.lblComparedSpecificationName.AutoEllipsis = true;
                this.lblComparedSpecificationName.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblComparedSpecificationName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lblComparedSpecificationName.Location = new System.Drawing.Point(326, 0);
                this.lblComparedSpecificationName.Name = "lblComparedSpecificationName";
                this.lblComparedSpecificationName.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
                this.lblComparedSpecificationName.Size = new System.Drawing.Size(318, 35);
                this.lblComparedSpecificationName.TabIndex = 3;
                // 
                // grdComparedFields
                // 
                this.grdComparedFields.AccessibleName = "grdComparedFields";
                this.grdComparedFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
                this.grdComparedFields.ContextMenuStrip = this.ctxMenu;
                this.grdComparedFields.Dock = System.Windows.Forms.DockStyle.Fill;
                this.grdComparedFields.DrawBorders = true;
                this.grdComparedFields.Location = new System.Drawing.Point(326, 38);
                this.grdComparedFields.MasterTemplate.AllowAddNewRow = false;
                this.grdComparedFields.MasterTemplate.AllowCellContextMenu = false;
                this.grdComparedFields.MasterTemplate.AllowColumnChooser = false;
                this.grdComparedFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
                this.grdComparedFields.MasterTemplate.AllowColumnReorder = false;
                this.grdComparedFields.MasterTemplate.AllowDeleteRow = false;
                this.grdComparedFields.MasterTemplate.AllowEditRow = false;
                this.grdComparedFields.MasterTemplate.AllowRowResize = false;
                this.grdComparedFields.MasterTemplate.AutoGenerateColumns = false;
                this.grdComparedFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
                gridViewTextBoxColumnRightValue.FieldName = "Value";
                gridViewTextBoxColumnRightValue.HeaderText = "VALUE";
                gridViewTextBoxColumnRightValue.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
                gridViewTextBoxColumnRightValue.Name = "Value";
                gridViewTextBoxColumnRightValue.Width = 317;
                this.grdComparedFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumnRightValue});
                this.grdComparedFields.MasterTemplate.EnableFiltering = true;
                this.grdComparedFields.MasterTemplate.EnableGrouping = false;
                this.grdComparedFields.MasterTemplate.ShowFilteringRow = false;
                this.grdComparedFields.MasterTemplate.ShowHeaderCellButtons = true;
                this.grdComparedFields.MasterTemplate.ShowRowHeaderColumn = false;
                this.grdComparedFields.Name = "grdComparedFields";
                this.grdComparedFields.ShowHeaderCellButtons = true;
                this.grdComparedFields.Size = new System.Drawing.Size(318, 320);
                this.grdComparedFields.TabIndex = 1;
                this.grdComparedFields.Text = "cxGridView2";
                this.grdComparedFields.ThemeName = "AlmevanTheme";
                // 
                // lblReferenceSpecificationName
                // 
                this.lblReferenceSpecificationName.AccessibleName = "lblLeftSpecificationName";
                this.lblReferenceSpecificationName.AutoSize = true;
                this.lblReferenceSpecificationName.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblReferenceSpecificationName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lblReferenceSpecificationName.Location = new System.Drawing.Point(3, 0);
                this.lblReferenceSpecificationName.Name = "lblReferenceSpecificationName";
                this.lblReferenceSpecificationName.Padding = new System.Windows.Forms.Padding(8, 8, 0, 0);
                this.lblReferenceSpecificationName.Size = new System.Drawing.Size(317, 35);
                this.lblReferenceSpecificationName.TabIndex = 2;
                // 
                // panActions
                // 
                this.panActions.AccessibleName = "panActions";
                this.panActions.Controls.Add(this.chkShowDataDifferencesOnly);
                this.panActions.Controls.Add(this.btnClose);
                this.panActions.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.panActions.Location = new System.Drawing.Point(0, 415);
                this.panActions.Name = "panActions";
                this.panActions.Size = new System.Drawing.Size(655, 40);
                this.panActions.TabIndex = 2;
                // 
                // chkShowDataDifferencesOnly
                // 
                this.chkShowDataDifferencesOnly.AccessibleName = "chkShowDataDifferencesOnly";
                this.chkShowDataDifferencesOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
                this.chkShowDataDifferencesOnly.AutoSize = true;
                this.chkShowDataDifferencesOnly.Checked = true;
                this.chkShowDataDifferencesOnly.CheckState = System.Windows.Forms.CheckState.Checked;
                this.chkShowDataDifferencesOnly.Location = new System.Drawing.Point(10, 8);
                this.chkShowDataDifferencesOnly.Name = "chkShowDataDifferencesOnly";
                this.chkShowDataDifferencesOnly.Size = new System.Drawing.Size(161, 17);
                this.chkShowDataDifferencesOnly.TabIndex = 1;
                this.chkShowDataDifferencesOnly.Text = "Display data differences only";
                this.chkShowDataDifferencesOnly.UseVisualStyleBackColor = true;
                this.chkShowDataDifferencesOnly.CheckedChanged += new System.EventHandler(this.chkShowDataDifferencesOnly_CheckedChanged);
                // 
                // tabControl
                // 
                this.tabControl.AccessibleName = "tabControl";
                this.tabControl.Controls.Add(this.tabPageDataSamples);
                this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tabControl.Location = new System.Drawing.Point(0, 20);
                this.tabControl.Margin = new System.Windows.Forms.Padding(0);
                this.tabControl.Name = "tabControl";
                this.tabControl.SelectedIndex = 0;
                this.tabControl.SelectedTab = this.tabPageDataSamples;
                this.tabControl.Size = new System.Drawing.Size(655, 395);
                this.tabControl.TabIndex = 3;
                this.tabControl.Text = "tabControl1";
                // 
                // tabPageDataSamples
                // 
                this.tabPageDataSamples.AccessibleName = "tabPageDataSamples";
                this.tabPageDataSamples.BackColor = System.Drawing.Color.White;
                this.tabPageDataSamples.Controls.Add(this.tableLayoutPanel);
                this.tabPageDataSamples.Displayed = true;
                this.tabPageDataSamples.Dock = System.Windows.Forms.DockStyle.Fill;
                this.tabPageDataSamples.ImageIndex = -1;
                this.tabPageDataSamples.IsHighlighted = false;
                this.tabPageDataSamples.Location = new System.Drawing.Point(4, 30);
                this.tabPageDataSamples.Name = "tabPageDataSamples";
                this.tabPageDataSamples.Size = new System.Drawing.Size(647, 361);
                this.tabPageDataSamples.TabIndex = 0;
                this.tabPageDataSamples.Text = "Data Samples";
                // 
                // panTop
                // 
                this.panTop.AccessibleName = "panTop";
                this.panTop.Dock = System.Windows.Forms.DockStyle.Top;
                this.panTop.Location = new System.Drawing.Point(0, 0);
                this.panTop.Name = "panTop";
                this.panTop.Size = new System.Drawing.Size(655, 20);
                this.panTop.TabIndex = 4;
                this.panTop.Visible = false;
                // 
                // FieldTableDifferences
                // 
                this.AccessibleName = "FieldTableDifferences";
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.Color.White;
                this.ClientSize = new System.Drawing.Size(655, 455);
                this.Controls.Add(this.tabControl);
                this.Controls.Add(this.panTop);
                this.Controls.Add(this.panActions);
                this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                this.Name = "FieldTableDifferences";
                this.Text = "Data Differences";
                this.tableLayoutPanel.ResumeLayout(false);
                this.tableLayoutPanel.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.grdReferenceFields.MasterTemplate)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.grdReferenceFields)).EndInit();
                this.ctxMenu.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize)(this.grdComparedFields.MasterTemplate)).EndInit();
                ((System.ComponentModel.ISupportInitialize)(this.grdComparedFields)).EndInit();
                this.panActions.ResumeLayout(false);
                this.panActions.PerformLayout();
                this.tabControl.ResumeLayout(false);
                this.tabPageDataSamples.ResumeLayout(false);
                this.ResumeLayout(false);

			}

			private CxGridView grdReferenceFields;
			private Almevan.Shared.UI.Button btnClose;
			private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
			private System.Windows.Forms.Panel panActions;
			private CxGridView grdComparedFields;
			private Almevan.Shared.UI.TabControl tabControl;
			private Almevan.Shared.UI.TabPage tabPageDataSamples;
			private System.Windows.Forms.Panel panTop;
			private System.Windows.Forms.Label lblReferenceSpecificationName;
			private System.Windows.Forms.Label lblComparedSpecificationName;
			private System.Windows.Forms.CheckBox chkShowDataDifferencesOnly;
			private System.Windows.Forms.ContextMenuStrip ctxMenu;
			private System.Windows.Forms.ToolStripMenuItem ctxMenuViewExample;
		#endregion
	}
}
