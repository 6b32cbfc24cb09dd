namespace Almevan.Conformance.Shared
{
    partial class HL7FieldValidationRuleControl
    {
        private System.ComponentModel.IContainer components;

        private Almevan.Shared.UI.CxGridView grdValidationRules;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdValidationRules = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidationRules)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidationRules.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdValidationRules
            // 
            this.grdValidationRules.AccessibleName = "grdValidationRules";
            this.grdValidationRules.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidationRules.AllowUserToAddRows = true;
            this.grdValidationRules.AllowUserToDeleteRows = true;
            this.grdValidationRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidationRules.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdValidationRules.MasterTemplate.AllowAddNewRow = false;
            this.grdValidationRules.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidationRules.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdValidationRules.MasterTemplate.AllowColumnReorder = false;
            this.grdValidationRules.MasterTemplate.AllowDeleteRow = false;
            this.grdValidationRules.MasterTemplate.AllowRowResize = false;
            this.grdValidationRules.MasterTemplate.AutoGenerateColumns = false;
            this.grdValidationRules.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = COLUMN_ENABLED;
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.MaxWidth = 37;
            customCheckBoxColumn1.MinWidth = 37;
            customCheckBoxColumn1.Name = COLUMN_ENABLED;
            customCheckBoxColumn1.Width = 37;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.FieldName = COLUMN_OPERATOR_TYPE;
            gridViewComboBoxColumn1.HeaderText = "AND/OR";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MaxWidth = 70;
            gridViewComboBoxColumn1.MinWidth = 70;
            gridViewComboBoxColumn1.Name = COLUMN_OPERATOR_TYPE;
            gridViewComboBoxColumn1.Width = 70;
            gridViewTextBoxColumn1.AllowResize = false;
            gridViewTextBoxColumn1.FieldName = COLUMN_OPENING_PARENTHESES;
            gridViewTextBoxColumn1.HeaderText = "";
            gridViewTextBoxColumn1.MaxWidth = 30;
            gridViewTextBoxColumn1.MinWidth = 30;
            gridViewTextBoxColumn1.Name = COLUMN_OPENING_PARENTHESES;
            gridViewTextBoxColumn1.Width = 30;
            gridViewComboBoxColumn2.AllowResize = false;
            gridViewComboBoxColumn2.FieldName = COLUMN_ISTYPE;
            gridViewComboBoxColumn2.HeaderText = "";
            gridViewComboBoxColumn2.MaxWidth = 40;
            gridViewComboBoxColumn2.MinWidth = 40;
            gridViewComboBoxColumn2.Name = COLUMN_ISTYPE;
            gridViewComboBoxColumn2.Width = 40;
            gridViewComboBoxColumn3.FieldName = COLUMN_OPERATOR;
            gridViewComboBoxColumn3.HeaderText = "OPERATOR";
            gridViewComboBoxColumn3.MaxWidth = 88;
            gridViewComboBoxColumn3.MinWidth = 88;
            gridViewComboBoxColumn3.Name = COLUMN_OPERATOR;
            gridViewComboBoxColumn3.Width = 88;
            gridViewTextBoxColumn2.FieldName = COLUMN_CRITERIA;
            gridViewTextBoxColumn2.HeaderText = "CRITERIA";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 100;
            gridViewTextBoxColumn2.Name = COLUMN_CRITERIA;
            gridViewTextBoxColumn2.Width = 124;
            gridViewTextBoxColumn3.FieldName = COLUMN_CLOSING_PARENTHESES;
            gridViewTextBoxColumn3.HeaderText = "";
            gridViewTextBoxColumn3.MaxWidth = 30;
            gridViewTextBoxColumn3.MinWidth = 30;
            gridViewTextBoxColumn3.Name = COLUMN_CLOSING_PARENTHESES;
            gridViewTextBoxColumn3.Width = 30;
            gridViewTextBoxColumn4.FieldName = COLUMN_DESCRIPTION;
            gridViewTextBoxColumn4.HeaderText = "DESCRIPTION";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.MinWidth = 100;
            gridViewTextBoxColumn4.Name = COLUMN_DESCRIPTION;
            gridViewTextBoxColumn4.Width = 100;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 30;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdValidationRules.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewComboBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            customDeleteColumn1});
            this.grdValidationRules.MasterTemplate.EnableGrouping = false;
            this.grdValidationRules.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdValidationRules.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidationRules.Name = "grdValidationRules";
            this.grdValidationRules.ShowHeaderCellButtons = true;
            this.grdValidationRules.Size = new System.Drawing.Size(542, 150);
            this.grdValidationRules.TabIndex = 0;
            this.grdValidationRules.ThemeName = "AlmevanTheme";
            this.grdValidationRules.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdValidationRules_DeleteAll_Clicked);
            this.grdValidationRules.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.grdValidationRules_CellBeginEdit);
            this.grdValidationRules.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidationRules_DeleteClick);
            this.grdValidationRules.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdValidationRules_CheckAll_Clicked);
            this.grdValidationRules.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(this.grdValidationRules_EditorRequired);
            this.grdValidationRules.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidationRules_Actions_Needed);
            this.grdValidationRules.AddClick += new System.EventHandler<System.EventArgs>(this.grdValidationRules_AddClick);
            // 
            // HL7FieldValidationRuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grdValidationRules);
            this.Name = "HL7FieldValidationRuleControl";
            this.Size = new System.Drawing.Size(542, 150);
            ((System.ComponentModel.ISupportInitialize)(this.grdValidationRules.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidationRules)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
