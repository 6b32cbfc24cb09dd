namespace Almevan.Conformance.Shared
{
    partial class FieldLengthAndUsageComparisonControl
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
            Telerik.WinControls.UI.GridViewTextBoxColumn messageColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn length1Column = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn length2Column = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn usage1Column = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn usage2Column = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.grdEntries = new Almevan.Shared.UI.CxGridView();
            this.btnClose = new Almevan.Shared.UI.Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdEntries
            // 
            this.grdEntries.AccessibleName = "grdEntries";
            this.grdEntries.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdEntries.BackColor = System.Drawing.Color.White;
            this.grdEntries.DrawBorders = true;
            this.grdEntries.Location = new System.Drawing.Point(8, 0);
            this.grdEntries.MasterTemplate.AllowAddNewRow = false;
            this.grdEntries.MasterTemplate.AllowCellContextMenu = false;
            this.grdEntries.MasterTemplate.AllowColumnChooser = false;
            this.grdEntries.MasterTemplate.AllowColumnReorder = false;
            this.grdEntries.MasterTemplate.AllowDeleteRow = false;
            this.grdEntries.MasterTemplate.AllowEditRow = false;
            this.grdEntries.MasterTemplate.AllowRowResize = false;
            this.grdEntries.MasterTemplate.AutoGenerateColumns = false;
            messageColumn.FieldName = "TriggerEvent";
            messageColumn.HeaderText = "MESSAGE";
            messageColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            messageColumn.MinWidth = 90;
            messageColumn.Name = "TriggerEvent";
            messageColumn.Width = 125;
            length1Column.FieldName = "Length1DisplayValue";
            length1Column.HeaderText = "PROFILE1 LENGTH";
            length1Column.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            length1Column.MinWidth = 125;
            length1Column.Name = "Length1DisplayValue";
            length1Column.Width = 125;
            length2Column.FieldName = "Length2DisplayValue";
            length2Column.HeaderText = "PROFILE2 LENGTH";
            length2Column.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            length2Column.MinWidth = 125;
            length2Column.Name = "Length2DisplayValue";
            length2Column.Width = 125;
            usage1Column.FieldName = "Usage1DisplayValue";
            usage1Column.HeaderText = "PROFILE1 USAGE";
            usage1Column.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            usage1Column.MinWidth = 125;
            usage1Column.Name = "Usage1DisplayValue";
            usage1Column.Width = 125;
            usage2Column.FieldName = "Usage2DisplayValue";
            usage2Column.HeaderText = "PROFILE2 USAGE";
            usage2Column.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            usage2Column.MinWidth = 125;
            usage2Column.Name = "Usage2DisplayValue";
            usage2Column.Width = 125;
            this.grdEntries.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            messageColumn,
            length1Column,
            length2Column,
            usage1Column,
            usage2Column});
            this.grdEntries.MasterTemplate.EnableFiltering = true;
            this.grdEntries.MasterTemplate.EnableGrouping = false;
            this.grdEntries.MasterTemplate.ShowFilteringRow = false;
            this.grdEntries.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdEntries.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdEntries.Name = "grdEntries";
            this.grdEntries.ReadOnly = true;
            this.grdEntries.ShowHeaderCellButtons = true;
            this.grdEntries.Size = new System.Drawing.Size(568, 303);
            this.grdEntries.TabIndex = 1;
            this.grdEntries.ThemeName = "AlmevanTheme";
            this.grdEntries.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.grdEntries_CellFormatting);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleName = "btnClose";
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(501, 311);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FieldLengthAndUsageComparisonControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdEntries);
            this.Controls.Add(this.btnClose);
            this.Name = "FieldLengthAndUsageComparisonControl";
            this.Padding = new System.Windows.Forms.Padding(8, 0, 8, 8);
            this.Size = new System.Drawing.Size(584, 342);
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdEntries)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Almevan.Shared.UI.CxGridView grdEntries;
        private Almevan.Shared.UI.Button btnClose;
    }
}
