namespace Almevan.Shared.Json.UI
{
    partial class JsonEvaluationCriteriaControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        private Almevan.Shared.UI.CxGridView grdCriteria;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn checkBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdCriteria = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteria)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteria.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdCriteria
            // 
            this.grdCriteria.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdCriteria.AllowUserToAddRows = true;
            this.grdCriteria.AllowUserToDeleteRows = true;
            this.grdCriteria.DeleteRowOnDeleteClick = true;
            this.grdCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCriteria.Location = new System.Drawing.Point(0, 0);
            // 
            // grdCriteria.MasterTemplate
            // 
            this.grdCriteria.MasterTemplate.AllowAddNewRow = false;
            this.grdCriteria.MasterTemplate.AllowCellContextMenu = false;
            this.grdCriteria.MasterTemplate.AllowColumnChooser = false;
            this.grdCriteria.MasterTemplate.AllowColumnReorder = false;
            this.grdCriteria.MasterTemplate.AllowDeleteRow = false;
            this.grdCriteria.MasterTemplate.AllowRowReorder = true;
            this.grdCriteria.MasterTemplate.AllowRowResize = false;
            this.grdCriteria.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            checkBoxColumn1.AllowHide = false;
            checkBoxColumn1.AllowReorder = false;
            checkBoxColumn1.AllowResize = false;
            checkBoxColumn1.AllowSort = false;
            checkBoxColumn1.FieldName = "Enabled";
            checkBoxColumn1.HeaderText = "";
            checkBoxColumn1.MaxWidth = 45;
            checkBoxColumn1.MinWidth = 45;
            checkBoxColumn1.Name = "Enabled";
            checkBoxColumn1.Width = 45;
            gridViewTextBoxColumn1.FieldName = "Path";
            gridViewTextBoxColumn1.HeaderText = "PATH";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.Name = "Path";
            gridViewTextBoxColumn1.Width = 183;
            gridViewComboBoxColumn1.FieldName = "IsType";
            gridViewComboBoxColumn1.HeaderText = "";
            gridViewComboBoxColumn1.MaxWidth = 50;
            gridViewComboBoxColumn1.MinWidth = 50;
            gridViewComboBoxColumn1.Name = "IsType";
            gridViewComboBoxColumn2.FieldName = "OperationType";
            gridViewComboBoxColumn2.HeaderText = "OPERATOR";
            gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MaxWidth = 100;
            gridViewComboBoxColumn2.MinWidth = 100;
            gridViewComboBoxColumn2.Name = "OperationType";
            gridViewComboBoxColumn2.Width = 100;
            gridViewTextBoxColumn2.FieldName = "ExpectedValue";
            gridViewTextBoxColumn2.HeaderText = "VALUE";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.Name = "ExpectedValue";
            gridViewTextBoxColumn2.Width = 257;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 30;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdCriteria.MasterTemplate.Columns.Add(checkBoxColumn1);
            this.grdCriteria.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdCriteria.MasterTemplate.Columns.Add(gridViewComboBoxColumn1);
            this.grdCriteria.MasterTemplate.Columns.Add(gridViewComboBoxColumn2);
            this.grdCriteria.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grdCriteria.MasterTemplate.Columns.Add(customDeleteColumn1);
            this.grdCriteria.MasterTemplate.EnableFiltering = true;
            this.grdCriteria.MasterTemplate.ShowFilteringRow = false;
            this.grdCriteria.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdCriteria.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdCriteria.Name = "grdCriteria";
            this.grdCriteria.ShowHeaderCellButtons = true;
            this.grdCriteria.Size = new System.Drawing.Size(661, 166);
            this.grdCriteria.TabIndex = 0;
            this.grdCriteria.Text = "cxGridView1";
            this.grdCriteria.ThemeName = "AlmevanTheme";
            this.grdCriteria.AddClick += new System.EventHandler<System.EventArgs>(this.grdCriteria_AddClick);
            this.grdCriteria.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdCriteria_Actions_Needed);
            this.grdCriteria.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdCriteria_DeleteAll_Clicked);
            // 
            // JsonEvaluationCriteriaControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdCriteria);
            this.Name = "JsonEvaluationCriteriaControl";
            this.Size = new System.Drawing.Size(661, 166);
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteria.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteria)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
