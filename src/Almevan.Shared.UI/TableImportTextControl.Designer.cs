using System.Windows.Forms;
namespace Almevan.Shared.UI
{
    partial class TableImportTextControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grdFields = new Almevan.Shared.UI.CxGridView();
            this.chkContainsHeader = new System.Windows.Forms.CheckBox();
            this.btnPaste = new Almevan.Shared.UI.Button();
            this.tabControlConfiguration = new Almevan.Shared.UI.TabControl();
            this.tabPageConfiguration = new Almevan.Shared.UI.TabPage();
            this.grdConfiguration = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).BeginInit();
            this.tabControlConfiguration.SuspendLayout();
            this.tabPageConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdConfiguration.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdFields
            // 
            this.grdFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdFields.Location = new System.Drawing.Point(3, 32);
            // 
            // grdFields.MasterTemplate
            // 
            this.grdFields.MasterTemplate.AllowAddNewRow = false;
            this.grdFields.MasterTemplate.AllowColumnChooser = false;
            this.grdFields.MasterTemplate.AllowColumnReorder = false;
            this.grdFields.MasterTemplate.AllowDeleteRow = false;
            this.grdFields.MasterTemplate.AllowDragToGroup = false;
            this.grdFields.MasterTemplate.AllowEditRow = false;
            this.grdFields.MasterTemplate.AllowRowResize = false;
            this.grdFields.MasterTemplate.EnableGrouping = false;
            this.grdFields.MasterTemplate.EnableSorting = false;
            this.grdFields.MasterTemplate.ShowFilteringRow = false;
            this.grdFields.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdFields.Name = "grdFields";
            this.grdFields.ShowGroupPanel = false;
            this.grdFields.Size = new System.Drawing.Size(554, 178);
            this.grdFields.TabIndex = 9;
            this.grdFields.ThemeName = "AlmevanTheme";
            // 
            // chkContainsHeader
            // 
            this.chkContainsHeader.AutoSize = true;
            this.chkContainsHeader.Location = new System.Drawing.Point(184, 7);
            this.chkContainsHeader.Name = "chkContainsHeader";
            this.chkContainsHeader.Size = new System.Drawing.Size(103, 17);
            this.chkContainsHeader.TabIndex = 8;
            this.chkContainsHeader.Text = "Skip header row";
            this.chkContainsHeader.UseVisualStyleBackColor = true;
            this.chkContainsHeader.CheckedChanged += new System.EventHandler(this.chkContainsHeader_CheckedChanged);
            // 
            // btnPaste
            // 
            this.btnPaste.Location = new System.Drawing.Point(3, 3);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(175, 23);
            this.btnPaste.TabIndex = 7;
            this.btnPaste.Text = "Load content from clipboard";
            this.btnPaste.UseVisualStyleBackColor = true;
            this.btnPaste.Click += new System.EventHandler(this.btnPaste_Click);
            // 
            // tabControlConfiguration
            // 
            this.tabControlConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlConfiguration.Controls.Add(this.tabPageConfiguration);
            this.tabControlConfiguration.Location = new System.Drawing.Point(3, 213);
            this.tabControlConfiguration.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlConfiguration.Name = "tabControlConfiguration";
            this.tabControlConfiguration.SelectedIndex = 0;
            this.tabControlConfiguration.SelectedTab = this.tabPageConfiguration;
            this.tabControlConfiguration.Size = new System.Drawing.Size(554, 98);
            this.tabControlConfiguration.TabIndex = 10;
            this.tabControlConfiguration.Text = "tabControl1";
            // 
            // tabPageConfiguration
            // 
            this.tabPageConfiguration.BackColor = System.Drawing.Color.White;
            this.tabPageConfiguration.Controls.Add(this.grdConfiguration);
            this.tabPageConfiguration.Displayed = true;
            this.tabPageConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageConfiguration.ImageIndex = -1;
            this.tabPageConfiguration.IsHighlighted = false;
            this.tabPageConfiguration.Location = new System.Drawing.Point(4, 30);
            this.tabPageConfiguration.Name = "tabPageConfiguration";
            this.tabPageConfiguration.Size = new System.Drawing.Size(546, 63);
            this.tabPageConfiguration.TabIndex = 0;
            this.tabPageConfiguration.Text = "Configuration";
            // 
            // grdConfiguration
            // 
            this.grdConfiguration.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdConfiguration.Location = new System.Drawing.Point(0, 0);
            // 
            // grdConfiguration.MasterTemplate
            // 
            this.grdConfiguration.MasterTemplate.AllowAddNewRow = false;
            this.grdConfiguration.MasterTemplate.AllowColumnChooser = false;
            this.grdConfiguration.MasterTemplate.AllowColumnReorder = false;
            this.grdConfiguration.MasterTemplate.AllowDeleteRow = false;
            this.grdConfiguration.MasterTemplate.AllowDragToGroup = false;
            this.grdConfiguration.MasterTemplate.AllowRowResize = false;
            this.grdConfiguration.MasterTemplate.EnableGrouping = false;
            this.grdConfiguration.MasterTemplate.EnableSorting = false;
            this.grdConfiguration.MasterTemplate.ShowFilteringRow = false;
            this.grdConfiguration.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdConfiguration.Name = "grdConfiguration";
            this.grdConfiguration.ShowGroupPanel = false;
            this.grdConfiguration.Size = new System.Drawing.Size(546, 63);
            this.grdConfiguration.TabIndex = 10;
            this.grdConfiguration.ThemeName = "AlmevanTheme";
            // 
            // TableImportTextControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabControlConfiguration);
            this.Controls.Add(this.grdFields);
            this.Controls.Add(this.chkContainsHeader);
            this.Controls.Add(this.btnPaste);
            this.Name = "TableImportTextControl";
            this.Size = new System.Drawing.Size(560, 311);
            ((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).EndInit();
            this.tabControlConfiguration.ResumeLayout(false);
            this.tabPageConfiguration.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConfiguration.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdConfiguration)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private CxGridView grdFields;
        private System.Windows.Forms.CheckBox chkContainsHeader;
        private Button btnPaste;
        private TabControl tabControlConfiguration;
        private TabPage tabPageConfiguration;
        private CxGridView grdConfiguration;
    }
}
