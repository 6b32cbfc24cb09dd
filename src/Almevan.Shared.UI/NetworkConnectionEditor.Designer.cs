namespace Almevan.Shared.UI
{
    partial class NetworkConnectionEditor
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumnHost = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnPort = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumnTimeOut = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumnUseCertificate = new Telerik.WinControls.UI.GridViewImageColumn();
            CustomDeleteColumn gridViewColumnDelete = new CustomDeleteColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkConnectionEditor));
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageConnections = new Almevan.Shared.UI.TabPage();
            this.grdConnections = new Almevan.Shared.UI.CxGridView();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnOk = new Almevan.Shared.UI.Button();
            this.btnUpdateImportedConnections = new Almevan.Shared.UI.LinkLabel();
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl.SuspendLayout();
            this.tabPageConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections.MasterTemplate)).BeginInit();
            this.tlpBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.Controls.Add(this.tabPageConnections);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(8, 20);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageConnections;
            this.tabControl.Size = new System.Drawing.Size(608, 383);
            this.tabControl.TabIndex = 0;
            this.tabControl.Text = "tabControl1";
            // 
            // tabPageConnections
            // 
            this.tabPageConnections.AccessibleName = "tabPageConnections";
            this.tabPageConnections.BackColor = System.Drawing.Color.White;
            this.tabPageConnections.Controls.Add(this.grdConnections);
            this.tabPageConnections.Displayed = true;
            this.tabPageConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageConnections.ImageIndex = -1;
            this.tabPageConnections.IsHighlighted = false;
            this.tabPageConnections.Location = new System.Drawing.Point(4, 30);
            this.tabPageConnections.Name = "tabPageConnections";
            this.tabPageConnections.Size = new System.Drawing.Size(600, 349);
            this.tabPageConnections.TabIndex = 0;
            this.tabPageConnections.Text = "Connections";
            // 
            // grdConnections
            // 
            this.grdConnections.AccessibleName = "grdConnections";
            this.grdConnections.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdConnections.AllowUserToAddRows = true;
            this.grdConnections.AllowUserToDeleteRows = true;
            this.grdConnections.AllowUserToImportRows = true;
            this.grdConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdConnections.ImportLabel = "Import from connector...";
            this.grdConnections.Location = new System.Drawing.Point(0, 0);
            // 
            // grdConnections.MasterTemplate
            // 
            this.grdConnections.MasterTemplate.AllowAddNewRow = false;
            this.grdConnections.MasterTemplate.AllowCellContextMenu = false;
            this.grdConnections.MasterTemplate.AllowColumnChooser = false;
            this.grdConnections.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdConnections.MasterTemplate.AllowColumnReorder = false;
            this.grdConnections.MasterTemplate.AllowDeleteRow = false;
            this.grdConnections.MasterTemplate.AllowDragToGroup = false;
            this.grdConnections.MasterTemplate.AllowRowResize = false;
            this.grdConnections.MasterTemplate.AutoGenerateColumns = false;
            this.grdConnections.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumnName.FieldName = "Name";
            gridViewTextBoxColumnName.HeaderText = "NAME";
            gridViewTextBoxColumnName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumnName.MinWidth = 80;
            gridViewTextBoxColumnName.Name = "Name";
            gridViewTextBoxColumnName.Width = 166;
            gridViewComboBoxColumnHost.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumnHost.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDown;
            gridViewComboBoxColumnHost.FieldName = "Ip";
            gridViewComboBoxColumnHost.HeaderText = "HOST";
            gridViewComboBoxColumnHost.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumnHost.MinWidth = 160;
            gridViewComboBoxColumnHost.Name = "Ip";
            gridViewComboBoxColumnHost.Width = 160;
            gridViewTextBoxColumnPort.AllowResize = false;
            gridViewTextBoxColumnPort.FieldName = "Port";
            gridViewTextBoxColumnPort.HeaderText = "PORT";
            gridViewTextBoxColumnPort.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumnPort.MaxWidth = 80;
            gridViewTextBoxColumnPort.MinWidth = 80;
            gridViewTextBoxColumnPort.Name = "Port";
            gridViewTextBoxColumnPort.Width = 80;
            gridViewTextBoxColumnTimeOut.AllowResize = false;
            gridViewTextBoxColumnTimeOut.FieldName = "Timeout";
            gridViewTextBoxColumnTimeOut.HeaderText = "TIMEOUT";
            gridViewTextBoxColumnTimeOut.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumnTimeOut.MaxWidth = 100;
            gridViewTextBoxColumnTimeOut.MinWidth = 100;
            gridViewTextBoxColumnTimeOut.Name = "Timeout";
            gridViewTextBoxColumnTimeOut.Width = 100;
            gridViewImageColumnUseCertificate.HeaderText = "mTLS";
            gridViewImageColumnUseCertificate.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewImageColumnUseCertificate.MinWidth = 60;
            gridViewImageColumnUseCertificate.Name = "UseCertificate";
            gridViewImageColumnUseCertificate.Width = 60;
            gridViewColumnDelete.AllowResize = false;
            gridViewColumnDelete.AllowSort = false;
            gridViewColumnDelete.HeaderText = "";
            gridViewColumnDelete.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewColumnDelete.MaxWidth = 38;
            gridViewColumnDelete.MinWidth = 38;
            gridViewColumnDelete.Name = "Delete";
            gridViewColumnDelete.Width = 38;
            this.grdConnections.MasterTemplate.Columns.Add(gridViewTextBoxColumnName);
            this.grdConnections.MasterTemplate.Columns.Add(gridViewComboBoxColumnHost);
            this.grdConnections.MasterTemplate.Columns.Add(gridViewTextBoxColumnPort);
            this.grdConnections.MasterTemplate.Columns.Add(gridViewTextBoxColumnTimeOut);
            this.grdConnections.MasterTemplate.Columns.Add(gridViewImageColumnUseCertificate);
            this.grdConnections.MasterTemplate.Columns.Add(gridViewColumnDelete);
            this.grdConnections.MasterTemplate.EnableFiltering = true;
            this.grdConnections.MasterTemplate.EnableGrouping = false;
            this.grdConnections.MasterTemplate.ShowFilteringRow = false;
            this.grdConnections.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdConnections.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdConnections.Name = "grdConnections";
            this.grdConnections.ShowHeaderCellButtons = true;
            this.grdConnections.Size = new System.Drawing.Size(600, 349);
            this.grdConnections.TabIndex = 0;
            this.grdConnections.Text = "cxGridView1";
            this.grdConnections.ThemeName = "AlmevanTheme";
            this.grdConnections.AddClick += new System.EventHandler<System.EventArgs>(this.grdConnections_AddClick);
            this.grdConnections.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdConnections_DeleteClick);
            this.grdConnections.ImportClick += new System.EventHandler<System.EventArgs>(this.grdConnections_ImportClick);
            this.grdConnections.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdConnections_Actions_Needed);
            this.grdConnections.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdConnections_DeleteAll_Clicked);
            this.grdConnections.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.grdConnections_CellFormatting);
            this.grdConnections.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdConnections_CellEditorInitialized);
            this.grdConnections.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdConnections_CellDoubleClick);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Location = new System.Drawing.Point(455, 8);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Highlight;
            this.btnOk.Location = new System.Drawing.Point(533, 8);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnUpdateImportedConnections
            // 
            this.btnUpdateImportedConnections.AccessibleName = "btnUpdateImportedConnections";
            this.btnUpdateImportedConnections.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnUpdateImportedConnections.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnUpdateImportedConnections.AutoSize = true;
            this.btnUpdateImportedConnections.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnUpdateImportedConnections.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnUpdateImportedConnections.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnUpdateImportedConnections.Location = new System.Drawing.Point(3, 13);
            this.btnUpdateImportedConnections.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.btnUpdateImportedConnections.Name = "btnUpdateImportedConnections";
            this.btnUpdateImportedConnections.Size = new System.Drawing.Size(103, 13);
            this.btnUpdateImportedConnections.TabIndex = 2;
            this.btnUpdateImportedConnections.TabStop = true;
            this.btnUpdateImportedConnections.Text = "Update connections";
            this.btnUpdateImportedConnections.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnUpdateImportedConnections.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnUpdateImportedConnections_LinkClicked);
            // 
            // tlpBottom
            // 
            this.tlpBottom.AccessibleName = "tlpBottom";
            this.tlpBottom.AutoSize = true;
            this.tlpBottom.ColumnCount = 4;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.Controls.Add(this.btnUpdateImportedConnections, 0, 0);
            this.tlpBottom.Controls.Add(this.btnOk, 3, 0);
            this.tlpBottom.Controls.Add(this.btnCancel, 2, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottom.Location = new System.Drawing.Point(8, 403);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.Size = new System.Drawing.Size(608, 31);
            this.tlpBottom.TabIndex = 2;
            // 
            // NetworkConnectionEditor
            // 
            this.AccessibleName = "NetworkConnectionEditor";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.tlpBottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetworkConnectionEditor";
            this.Padding = new System.Windows.Forms.Padding(8, 20, 8, 8);
            this.Text = "Network Connections";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tabPageConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections)).EndInit();
            this.tlpBottom.ResumeLayout(false);
            this.tlpBottom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
