namespace Almevan.Connectors.EGate.UI
{
    partial class EventTypeSelector
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    try
                    {
                        this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);

                        this.grdEventTypes.SelectionChanged -= new System.EventHandler(this.grdEventTypes_SelectionChanged);
                        this.btnImport.Click -= new System.EventHandler(this.btnImport_Click);
                        this.btnCancel.Click -= new System.EventHandler(this.btnCancel_Click);

                        if (this._presenter != null)
                        {
                            this._presenter.UnregisterView();
                        }
                    }
                    catch
                    {
                        //Ignore
                    }

                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
            catch
            {
                //Ignore
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventTypeSelector));
            this.tabEventTypes = new Almevan.Shared.UI.TabControl();
            this.tabEventTypesPage = new Almevan.Shared.UI.TabPage();
            this.grdEventTypes = new Almevan.Shared.UI.CxGridView();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnImport = new Almevan.Shared.UI.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tabEventTypes.SuspendLayout();
            this.tabEventTypesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdEventTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEventTypes.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // tabEventTypes
            // 
            this.tabEventTypes.AccessibleName = "tabEventTypes";
            this.tabEventTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabEventTypes.Controls.Add(this.tabEventTypesPage);
            this.tabEventTypes.Location = new System.Drawing.Point(8, 33);
            this.tabEventTypes.Margin = new System.Windows.Forms.Padding(0);
            this.tabEventTypes.Name = "tabEventTypes";
            this.tabEventTypes.SelectedIndex = 0;
            this.tabEventTypes.SelectedTab = this.tabEventTypesPage;
            this.tabEventTypes.Size = new System.Drawing.Size(468, 240);
            this.tabEventTypes.TabIndex = 0;
            this.tabEventTypes.Text = "tabControl1";
            // 
            // tabEventTypesPage
            // 
            this.tabEventTypesPage.AccessibleName = "tabEventTypesPage";
            this.tabEventTypesPage.BackColor = System.Drawing.Color.White;
            this.tabEventTypesPage.Controls.Add(this.grdEventTypes);
            this.tabEventTypesPage.Displayed = true;
            this.tabEventTypesPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabEventTypesPage.ImageIndex = -1;
            this.tabEventTypesPage.IsHighlighted = false;
            this.tabEventTypesPage.Location = new System.Drawing.Point(4, 30);
            this.tabEventTypesPage.Name = "tabEventTypesPage";
            this.tabEventTypesPage.Size = new System.Drawing.Size(460, 206);
            this.tabEventTypesPage.TabIndex = 0;
            this.tabEventTypesPage.Text = "Event Types";
            // 
            // grdEventTypes
            // 
            this.grdEventTypes.AccessibleName = "grdEventTypes";
            this.grdEventTypes.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdEventTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdEventTypes.Location = new System.Drawing.Point(0, 0);
            this.grdEventTypes.MasterTemplate.AllowAddNewRow = false;
            this.grdEventTypes.MasterTemplate.AllowColumnChooser = false;
            this.grdEventTypes.MasterTemplate.AllowDeleteRow = false;
            this.grdEventTypes.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 120;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.Width = 185;
            gridViewTextBoxColumn2.FieldName = "FileName";
            gridViewTextBoxColumn2.HeaderText = "FILENAME";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 120;
            gridViewTextBoxColumn2.Name = "FileName";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 275;
            this.grdEventTypes.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2});
            this.grdEventTypes.MasterTemplate.EnableGrouping = false;
            this.grdEventTypes.MasterTemplate.MultiSelect = true;
            this.grdEventTypes.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdEventTypes.Name = "grdEventTypes";
            this.grdEventTypes.Size = new System.Drawing.Size(460, 206);
            this.grdEventTypes.TabIndex = 0;
            this.grdEventTypes.Text = "cxGridView1";
            this.grdEventTypes.ThemeName = "AlmevanTheme";
            this.grdEventTypes.SelectionChanged += new System.EventHandler(this.grdEventTypes_SelectionChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(323, 281);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            this.btnImport.AccessibleName = "btnImport";
            this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnImport.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnImport.Enabled = false;
            this.btnImport.Location = new System.Drawing.Point(401, 281);
            this.btnImport.Margin = new System.Windows.Forms.Padding(0, 8, 8, 3);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleName = "lblTitle";
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(10, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(270, 13);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Select the event types to import into the resulting profile.";
            // 
            // EventTypeSelector
            // 
            this.AccessibleName = "EventTypeSelector";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 312);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabEventTypes);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 350);
            this.Name = "EventTypeSelector";
            this.Text = "Event Type Selector";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.tabEventTypes.ResumeLayout(false);
            this.tabEventTypesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdEventTypes.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEventTypes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Almevan.Shared.UI.TabControl tabEventTypes;
        private Almevan.Shared.UI.TabPage tabEventTypesPage;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnImport;
        private Almevan.Shared.UI.CxGridView grdEventTypes;
        private System.Windows.Forms.Label lblTitle;
    }
}
