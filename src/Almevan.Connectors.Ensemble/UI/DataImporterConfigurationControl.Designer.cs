namespace Almevan.Connectors.Ensemble.UI
{
    partial class DataImporterConfigurationControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn2 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.datEndDate = new System.Windows.Forms.DateTimePicker();
            this.datStartDate = new System.Windows.Forms.DateTimePicker();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabSource = new Almevan.Shared.UI.TabControl();
            this.tabSourcePage = new Almevan.Shared.UI.TabPage();
            this.grdSource = new Almevan.Shared.UI.CxGridView();
            this.panDate = new System.Windows.Forms.TableLayoutPanel();
            this.panConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.tabTarget = new Almevan.Shared.UI.TabControl();
            this.tabTargetPage = new Almevan.Shared.UI.TabPage();
            this.grdTarget = new Almevan.Shared.UI.CxGridView();
            this.tabSource.SuspendLayout();
            this.tabSourcePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSource.MasterTemplate)).BeginInit();
            this.panDate.SuspendLayout();
            this.panConfiguration.SuspendLayout();
            this.tabTarget.SuspendLayout();
            this.tabTargetPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTarget)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTarget.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // datEndDate
            // 
            this.datEndDate.AccessibleName = "datEndDate";
            this.datEndDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.datEndDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datEndDate.Location = new System.Drawing.Point(235, 16);
            this.datEndDate.Margin = new System.Windows.Forms.Padding(0);
            this.datEndDate.Name = "datEndDate";
            this.datEndDate.Size = new System.Drawing.Size(235, 20);
            this.datEndDate.TabIndex = 0;
            // 
            // datStartDate
            // 
            this.datStartDate.AccessibleName = "datStartDate";
            this.datStartDate.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.datStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.datStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datStartDate.Location = new System.Drawing.Point(0, 16);
            this.datStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.datStartDate.Name = "datStartDate";
            this.datStartDate.Size = new System.Drawing.Size(232, 20);
            this.datStartDate.TabIndex = 1;
            // 
            // lblStartDate
            // 
            this.lblStartDate.AccessibleName = "lblStartDate";
            this.lblStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(0, 0);
            this.lblStartDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(165, 13);
            this.lblStartDate.TabIndex = 2;
            this.lblStartDate.Text = "Get messages received between:";
            // 
            // lblEndDate
            // 
            this.lblEndDate.AccessibleName = "lblEndDate";
            this.lblEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblEndDate.AutoSize = true;
            this.lblEndDate.Location = new System.Drawing.Point(235, 0);
            this.lblEndDate.Margin = new System.Windows.Forms.Padding(0, 0, 3, 3);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(28, 13);
            this.lblEndDate.TabIndex = 3;
            this.lblEndDate.Text = "and:";
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleName = "lblTitle";
            this.lblTitle.Location = new System.Drawing.Point(3, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(475, 15);
            this.lblTitle.TabIndex = 4;
            this.lblTitle.Text = "Select from which Sources and/or Targets you want to import messages.";
            // 
            // tabSource
            // 
            this.tabSource.AccessibleName = "tabSource";
            this.tabSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabSource.Controls.Add(this.tabSourcePage);
            this.tabSource.Location = new System.Drawing.Point(0, 0);
            this.tabSource.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.tabSource.Name = "tabSource";
            this.tabSource.SelectedIndex = 0;
            this.tabSource.SelectedTab = this.tabSourcePage;
            this.tabSource.Size = new System.Drawing.Size(232, 244);
            this.tabSource.TabIndex = 5;
            this.tabSource.Text = "tabControl1";
            // 
            // tabSourcePage
            // 
            this.tabSourcePage.AccessibleName = "tabSourcePage";
            this.tabSourcePage.BackColor = System.Drawing.Color.White;
            this.tabSourcePage.Controls.Add(this.grdSource);
            this.tabSourcePage.Displayed = true;
            this.tabSourcePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSourcePage.ImageIndex = -1;
            this.tabSourcePage.IsHighlighted = false;
            this.tabSourcePage.Location = new System.Drawing.Point(4, 30);
            this.tabSourcePage.Name = "tabSourcePage";
            this.tabSourcePage.Size = new System.Drawing.Size(224, 210);
            this.tabSourcePage.TabIndex = 0;
            this.tabSourcePage.Text = "Sources";
            // 
            // grdSource
            // 
            this.grdSource.AccessibleName = "grdSource";
            this.grdSource.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSource.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdSource.MasterTemplate.AllowAddNewRow = false;
            this.grdSource.MasterTemplate.AllowDeleteRow = false;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Selected";
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.MaxWidth = 34;
            customCheckBoxColumn1.MinWidth = 34;
            customCheckBoxColumn1.Name = "Selected";
            customCheckBoxColumn1.Width = 34;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.ReadOnly = true;
            this.grdSource.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewTextBoxColumn1});
            this.grdSource.MasterTemplate.EnableGrouping = false;
            this.grdSource.MasterTemplate.EnableSorting = false;
            this.grdSource.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdSource.Name = "grdSource";
            this.grdSource.Size = new System.Drawing.Size(224, 210);
            this.grdSource.TabIndex = 11;
            this.grdSource.Text = "cxGridView1";
            this.grdSource.ThemeName = "AlmevanTheme";
            // 
            // panDate
            // 
            this.panDate.AccessibleName = "panDate";
            this.panDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panDate.ColumnCount = 2;
            this.panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panDate.Controls.Add(this.datEndDate, 1, 1);
            this.panDate.Controls.Add(this.datStartDate, 0, 1);
            this.panDate.Controls.Add(this.lblStartDate, 0, 0);
            this.panDate.Controls.Add(this.lblEndDate, 1, 0);
            this.panDate.Location = new System.Drawing.Point(6, 268);
            this.panDate.Name = "panDate";
            this.panDate.RowCount = 2;
            this.panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panDate.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panDate.Size = new System.Drawing.Size(470, 36);
            this.panDate.TabIndex = 8;
            // 
            // panConfiguration
            // 
            this.panConfiguration.AccessibleName = "panConfiguration";
            this.panConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panConfiguration.ColumnCount = 2;
            this.panConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panConfiguration.Controls.Add(this.tabTarget, 1, 0);
            this.panConfiguration.Controls.Add(this.tabSource, 0, 0);
            this.panConfiguration.Location = new System.Drawing.Point(6, 18);
            this.panConfiguration.Name = "panConfiguration";
            this.panConfiguration.RowCount = 1;
            this.panConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.panConfiguration.Size = new System.Drawing.Size(470, 244);
            this.panConfiguration.TabIndex = 9;
            // 
            // tabTarget
            // 
            this.tabTarget.AccessibleName = "tabTarget";
            this.tabTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabTarget.Controls.Add(this.tabTargetPage);
            this.tabTarget.Location = new System.Drawing.Point(235, 0);
            this.tabTarget.Margin = new System.Windows.Forms.Padding(0);
            this.tabTarget.Name = "tabTarget";
            this.tabTarget.SelectedIndex = 0;
            this.tabTarget.SelectedTab = this.tabTargetPage;
            this.tabTarget.Size = new System.Drawing.Size(235, 244);
            this.tabTarget.TabIndex = 6;
            this.tabTarget.Text = "tabControl1";
            // 
            // tabTargetPage
            // 
            this.tabTargetPage.AccessibleName = "tabTargetPage";
            this.tabTargetPage.BackColor = System.Drawing.Color.White;
            this.tabTargetPage.Controls.Add(this.grdTarget);
            this.tabTargetPage.Displayed = true;
            this.tabTargetPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTargetPage.ImageIndex = -1;
            this.tabTargetPage.IsHighlighted = false;
            this.tabTargetPage.Location = new System.Drawing.Point(4, 30);
            this.tabTargetPage.Name = "tabTargetPage";
            this.tabTargetPage.Size = new System.Drawing.Size(227, 210);
            this.tabTargetPage.TabIndex = 0;
            this.tabTargetPage.Text = "Targets";
            // 
            // grdTarget
            // 
            this.grdTarget.AccessibleName = "grdTarget";
            this.grdTarget.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdTarget.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTarget.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdTarget.MasterTemplate.AllowAddNewRow = false;
            this.grdTarget.MasterTemplate.AllowDeleteRow = false;
            this.grdTarget.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn2.AllowResize = false;
            customCheckBoxColumn2.AllowSort = false;
            customCheckBoxColumn2.FieldName = "Selected";
            customCheckBoxColumn2.HeaderText = "";
            customCheckBoxColumn2.MaxWidth = 34;
            customCheckBoxColumn2.MinWidth = 34;
            customCheckBoxColumn2.Name = "Selected";
            customCheckBoxColumn2.Width = 34;
            gridViewTextBoxColumn2.FieldName = "Name";
            gridViewTextBoxColumn2.HeaderText = "NAME";
            gridViewTextBoxColumn2.Name = "Name";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 193;
            this.grdTarget.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn2,
            gridViewTextBoxColumn2});
            this.grdTarget.MasterTemplate.EnableGrouping = false;
            this.grdTarget.MasterTemplate.EnableSorting = false;
            this.grdTarget.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdTarget.Name = "grdTarget";
            this.grdTarget.Size = new System.Drawing.Size(227, 210);
            this.grdTarget.TabIndex = 12;
            this.grdTarget.Text = "cxGridView1";
            this.grdTarget.ThemeName = "AlmevanTheme";
            // 
            // DataImporterConfigurationControl
            // 
            this.AccessibleName = "DataImporterConfigurationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panConfiguration);
            this.Controls.Add(this.panDate);
            this.Controls.Add(this.lblTitle);
            this.Name = "DataImporterConfigurationControl";
            this.Size = new System.Drawing.Size(481, 307);
            this.tabSource.ResumeLayout(false);
            this.tabSourcePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSource.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSource)).EndInit();
            this.panDate.ResumeLayout(false);
            this.panDate.PerformLayout();
            this.panConfiguration.ResumeLayout(false);
            this.tabTarget.ResumeLayout(false);
            this.tabTargetPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdTarget.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdTarget)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DateTimePicker datEndDate;
        private System.Windows.Forms.DateTimePicker datStartDate;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private System.Windows.Forms.Label lblTitle;
        private Almevan.Shared.UI.TabControl tabSource;
        private Almevan.Shared.UI.TabPage tabSourcePage;
        private System.Windows.Forms.TableLayoutPanel panDate;
        private System.Windows.Forms.TableLayoutPanel panConfiguration;
        private Almevan.Shared.UI.TabControl tabTarget;
        private Almevan.Shared.UI.TabPage tabTargetPage;
        private Almevan.Shared.UI.CxGridView grdSource;
        private Almevan.Shared.UI.CxGridView grdTarget;
    }
}
