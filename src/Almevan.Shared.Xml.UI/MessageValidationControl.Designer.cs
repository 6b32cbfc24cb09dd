namespace Almevan.Shared.Xml.UI
{
    partial class MessageValidationControl
    {
        private System.ComponentModel.IContainer components;
        private Almevan.Shared.UI.CxGridView grdValidations;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.grdValidations = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdValidations
            // 
            this.grdValidations.AccessibleName = "grdValidations";
            this.grdValidations.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidations.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdValidations.MasterTemplate.AllowAddNewRow = false;
            this.grdValidations.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidations.MasterTemplate.AllowColumnChooser = false;
            this.grdValidations.MasterTemplate.AllowColumnReorder = false;
            this.grdValidations.MasterTemplate.AllowDeleteRow = false;
            this.grdValidations.MasterTemplate.AllowDragToGroup = false;
            this.grdValidations.MasterTemplate.AllowRowResize = false;
            this.grdValidations.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.DisableHTMLRendering = false;
            gridViewTextBoxColumn1.FieldName = "HtmlMessage";
            gridViewTextBoxColumn1.HeaderText = "MESSAGE";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 100;
            gridViewTextBoxColumn1.Name = "HtmlMessage";
            gridViewTextBoxColumn1.Width = 999;
            this.grdValidations.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1});
            this.grdValidations.MasterTemplate.EnableFiltering = true;
            this.grdValidations.MasterTemplate.EnableGrouping = false;
            this.grdValidations.MasterTemplate.ShowFilteringRow = false;
            this.grdValidations.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdValidations.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidations.Name = "grdValidations";
            this.grdValidations.ReadOnly = true;
            this.grdValidations.ShowHeaderCellButtons = true;
            this.grdValidations.Size = new System.Drawing.Size(1000, 150);
            this.grdValidations.TabIndex = 1;
            this.grdValidations.ThemeName = "AlmevanTheme";
            this.grdValidations.CellDoubleClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdValidations_CellDoubleClick);
            this.grdValidations.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.grdValidations_ToolTipTextNeeded);
            this.grdValidations.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdValidations_RowSelectionChanged);
            // 
            // MessageValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdValidations);
            this.Name = "MessageValidationControl";
            this.Size = new System.Drawing.Size(1000, 150);
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
