namespace Almevan.Shared.HL7.UI
{
    partial class LogDataFilterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogDataFilterControl));
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn8 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn11 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn12 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn13 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn14 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn15 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn16 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn10 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn11 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.grdDataFilter = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilter.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            // 
            // grdDataFilter
            // 
            resources.ApplyResources(this.grdDataFilter, "grdDataFilter");
            this.grdDataFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataFilter.AllowBoundModeRowReorder = true;
            this.grdDataFilter.AllowDrop = true;
            this.grdDataFilter.AllowUserToAddRows = true;
            this.grdDataFilter.AllowUserToDeleteRows = true;
            this.grdDataFilter.DeleteRowOnDeleteClick = true;
            this.grdDataFilter.EnableCustomSorting = true;
            this.grdDataFilter.MasterTemplate.AllowAddNewRow = false;
            this.grdDataFilter.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataFilter.MasterTemplate.AllowColumnChooser = false;
            this.grdDataFilter.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataFilter.MasterTemplate.AllowColumnReorder = false;
            this.grdDataFilter.MasterTemplate.AllowRowResize = false;
            this.grdDataFilter.MasterTemplate.AutoGenerateColumns = false;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Enabled";
            resources.ApplyResources(customCheckBoxColumn1, "customCheckBoxColumn1");
            customCheckBoxColumn1.MinWidth = 45;
            customCheckBoxColumn1.Name = "Enabled";
            customCheckBoxColumn1.Width = 45;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.DisplayMember = "Key";
            gridViewComboBoxColumn1.FieldName = "OperatorType";
            resources.ApplyResources(gridViewComboBoxColumn1, "gridViewComboBoxColumn1");
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 75;
            gridViewComboBoxColumn1.Name = "OperatorType";
            gridViewComboBoxColumn1.ValueMember = "Value";
            gridViewComboBoxColumn1.Width = 75;
            gridViewTextBoxColumn6.AllowFiltering = false;
            gridViewTextBoxColumn6.AllowGroup = false;
            gridViewTextBoxColumn6.AllowResize = false;
            gridViewTextBoxColumn6.AllowSort = false;
            gridViewTextBoxColumn6.AutoEllipsis = false;
            gridViewTextBoxColumn6.FieldName = "OpeningParentheses";
            resources.ApplyResources(gridViewTextBoxColumn6, "gridViewTextBoxColumn1");
            gridViewTextBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn6.MinWidth = 30;
            gridViewTextBoxColumn6.Name = "OpeningParentheses";
            gridViewTextBoxColumn6.Width = 30;
            gridViewComboBoxColumn11.AllowResize = false;
            gridViewComboBoxColumn11.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            gridViewComboBoxColumn11.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDown;
            gridViewComboBoxColumn11.FieldName = "Segment";
            resources.ApplyResources(gridViewComboBoxColumn11, "gridViewComboBoxColumn2");
            gridViewComboBoxColumn11.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn11.MinWidth = 80;
            gridViewComboBoxColumn11.Name = "Segment";
            gridViewComboBoxColumn11.Width = 80;
            gridViewComboBoxColumn12.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn12.FieldName = "Field";
            resources.ApplyResources(gridViewComboBoxColumn12, "gridViewComboBoxColumn3");
            gridViewComboBoxColumn12.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn12.MinWidth = 58;
            gridViewComboBoxColumn12.Name = "Field";
            gridViewComboBoxColumn12.Width = 58;
            gridViewComboBoxColumn13.FieldName = "FieldRepetition";
            resources.ApplyResources(gridViewComboBoxColumn13, "gridViewComboBoxColumn4");
            gridViewComboBoxColumn13.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn13.MinWidth = 70;
            gridViewComboBoxColumn13.Name = "FieldRepetition";
            gridViewComboBoxColumn13.Width = 70;
            gridViewComboBoxColumn14.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn14.FieldName = "Component";
            resources.ApplyResources(gridViewComboBoxColumn14, "gridViewComboBoxColumn5");
            gridViewComboBoxColumn14.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn14.MinWidth = 98;
            gridViewComboBoxColumn14.Name = "Component";
            gridViewComboBoxColumn14.Width = 98;
            gridViewComboBoxColumn15.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn15.FieldName = "SubComponent";
            resources.ApplyResources(gridViewComboBoxColumn15, "gridViewComboBoxColumn6");
            gridViewComboBoxColumn15.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn15.MinWidth = 120;
            gridViewComboBoxColumn15.Name = "SubComponent";
            gridViewComboBoxColumn15.Width = 120;
            gridViewComboBoxColumn16.AllowResize = false;
            gridViewComboBoxColumn16.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn16.FieldName = "IsType";
            resources.ApplyResources(gridViewComboBoxColumn16, "gridViewComboBoxColumn7");
            gridViewComboBoxColumn16.MinWidth = 40;
            gridViewComboBoxColumn16.Name = "IsType";
            gridViewComboBoxColumn16.Width = 40;
            gridViewComboBoxColumn8.AllowResize = false;
            gridViewComboBoxColumn8.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn8.FieldName = "OperationType";
            resources.ApplyResources(gridViewComboBoxColumn8, "gridViewComboBoxColumn8");
            gridViewComboBoxColumn8.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn8.MinWidth = 88;
            gridViewComboBoxColumn8.Name = "OperationType";
            gridViewComboBoxColumn8.Width = 88;
            gridViewTextBoxColumn10.FieldName = "Criteria";
            resources.ApplyResources(gridViewTextBoxColumn10, "gridViewTextBoxColumn2");
            gridViewTextBoxColumn10.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn10.MinWidth = 78;
            gridViewTextBoxColumn10.Name = "Criteria";
            gridViewTextBoxColumn10.Width = 78;
            gridViewTextBoxColumn11.AllowFiltering = false;
            gridViewTextBoxColumn11.AllowGroup = false;
            gridViewTextBoxColumn11.AllowResize = false;
            gridViewTextBoxColumn11.AllowSort = false;
            gridViewTextBoxColumn11.AutoEllipsis = false;
            gridViewTextBoxColumn11.FieldName = "ClosingParentheses";
            resources.ApplyResources(gridViewTextBoxColumn11, "gridViewTextBoxColumn3");
            gridViewTextBoxColumn11.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn11.MinWidth = 30;
            gridViewTextBoxColumn11.Name = "ClosingParentheses";
            gridViewTextBoxColumn11.Width = 30;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            resources.ApplyResources(customDeleteColumn1, "customDeleteColumn1");
            customDeleteColumn1.IsVisible = false;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdDataFilter.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewComboBoxColumn1,
            gridViewTextBoxColumn6,
            gridViewComboBoxColumn11,
            gridViewComboBoxColumn12,
            gridViewComboBoxColumn13,
            gridViewComboBoxColumn14,
            gridViewComboBoxColumn15,
            gridViewComboBoxColumn16,
            gridViewComboBoxColumn8,
            gridViewTextBoxColumn10,
            gridViewTextBoxColumn11,
            customDeleteColumn1});
            this.grdDataFilter.MasterTemplate.EnableCustomSorting = true;
            this.grdDataFilter.MasterTemplate.EnableFiltering = true;
            this.grdDataFilter.MasterTemplate.MultiSelect = true;
            this.grdDataFilter.MasterTemplate.ShowFilteringRow = false;
            this.grdDataFilter.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataFilter.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataFilter.Name = "grdDataFilter";
            this.grdDataFilter.ReadOnly = true;
            this.grdDataFilter.ShowHeaderCellButtons = true;
            this.grdDataFilter.ThemeName = "AlmevanTheme";
            this.grdDataFilter.AddClick += new System.EventHandler<System.EventArgs>(this.grdDataFilter_AddClick);
            this.grdDataFilter.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataFilter_RowSelectionChanged);
            this.grdDataFilter.EditCellClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataFilter_EditClick);
            this.grdDataFilter.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataFilter_DeleteAll_Clicked);
            this.grdDataFilter.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataFilter_CheckAll_Clicked);
            this.grdDataFilter.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(this.grdDataFilter_EditorRequired);
            this.grdDataFilter.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataFilter_CellEditorInitialized);
            this.grdDataFilter.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataFilter_CellValueChanged);
            this.grdDataFilter.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdDataFilter_CustomSorting);
            this.grdDataFilter.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataFilter_DragDrop);
            this.grdDataFilter.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataFilter_DragEnter);
            // 
            // LogDataFilterControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdDataFilter);
            this.Name = "LogDataFilterControl";
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilter.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataFilter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Almevan.Shared.UI.CxGridView grdDataFilter;
    }
}
