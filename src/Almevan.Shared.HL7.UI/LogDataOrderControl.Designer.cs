namespace Almevan.Shared.HL7.UI
{
    partial class LogDataOrderControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogDataOrderControl));
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn2 = new Telerik.WinControls.UI.GridViewImageColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.grdDataOrder = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataOrder.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            // 
            // grdDataOrder
            // 
            resources.ApplyResources(this.grdDataOrder, "grdDataOrder");
            this.grdDataOrder.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataOrder.AddRowOnAddClick = true;
            this.grdDataOrder.AllowDrop = true;
            this.grdDataOrder.AllowUserToAddRows = true;
            this.grdDataOrder.AllowUserToDeleteRows = true;
            this.grdDataOrder.DeleteRowOnDeleteClick = true;
            this.grdDataOrder.EnableCustomSorting = true;
            // 
            // 
            // 
            this.grdDataOrder.MasterTemplate.AllowAddNewRow = false;
            this.grdDataOrder.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataOrder.MasterTemplate.AllowColumnChooser = false;
            this.grdDataOrder.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataOrder.MasterTemplate.AllowColumnReorder = false;
            this.grdDataOrder.MasterTemplate.AllowRowResize = false;
            this.grdDataOrder.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataOrder.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Enabled";
            resources.ApplyResources(customCheckBoxColumn1, "customCheckBoxColumn1");
            customCheckBoxColumn1.MinWidth = 45;
            customCheckBoxColumn1.Name = "Enabled";
            customCheckBoxColumn1.Width = 45;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn1.FieldName = "Segment";
            resources.ApplyResources(gridViewComboBoxColumn1, "gridViewComboBoxColumn1");
            gridViewComboBoxColumn1.MinWidth = 80;
            gridViewComboBoxColumn1.Name = "Segment";
            gridViewComboBoxColumn1.Width = 80;
            gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            resources.ApplyResources(gridViewComboBoxColumn2, "gridViewComboBoxColumn2");
            gridViewComboBoxColumn2.MinWidth = 58;
            gridViewComboBoxColumn2.Name = "Field";
            gridViewComboBoxColumn2.Width = 59;
            gridViewComboBoxColumn3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            resources.ApplyResources(gridViewComboBoxColumn3, "gridViewComboBoxColumn3");
            gridViewComboBoxColumn3.MinWidth = 98;
            gridViewComboBoxColumn3.Name = "Component";
            gridViewComboBoxColumn3.Width = 100;
            gridViewComboBoxColumn4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            resources.ApplyResources(gridViewComboBoxColumn4, "gridViewComboBoxColumn4");
            gridViewComboBoxColumn4.MinWidth = 120;
            gridViewComboBoxColumn4.Name = "SubComponent";
            gridViewComboBoxColumn4.Width = 122;
            gridViewComboBoxColumn5.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn5.FieldName = "OrderType";
            resources.ApplyResources(gridViewComboBoxColumn5, "gridViewComboBoxColumn5");
            gridViewComboBoxColumn5.MinWidth = 68;
            gridViewComboBoxColumn5.Name = "OrderType";
            gridViewComboBoxColumn5.Width = 73;
            gridViewImageColumn1.AllowFiltering = false;
            gridViewImageColumn1.AllowHide = false;
            gridViewImageColumn1.AllowResize = false;
            gridViewImageColumn1.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn1, "gridViewImageColumn1");
            gridViewImageColumn1.MinWidth = 25;
            gridViewImageColumn1.Name = "MoveUp";
            gridViewImageColumn1.Width = 25;
            gridViewImageColumn2.AllowFiltering = false;
            gridViewImageColumn2.AllowHide = false;
            gridViewImageColumn2.AllowResize = false;
            gridViewImageColumn2.AllowSort = false;
            resources.ApplyResources(gridViewImageColumn2, "gridViewImageColumn2");
            gridViewImageColumn2.MinWidth = 25;
            gridViewImageColumn2.Name = "MoveDown";
            gridViewImageColumn2.Width = 25;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            resources.ApplyResources(customDeleteColumn1, "customDeleteColumn1");
            customDeleteColumn1.IsVisible = false;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdDataOrder.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewComboBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewComboBoxColumn4,
            gridViewComboBoxColumn5,
            gridViewImageColumn1,
            gridViewImageColumn2,
            customDeleteColumn1});
            this.grdDataOrder.MasterTemplate.EnableCustomSorting = true;
            this.grdDataOrder.MasterTemplate.EnableFiltering = true;
            this.grdDataOrder.MasterTemplate.ShowFilteringRow = false;
            this.grdDataOrder.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataOrder.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataOrder.Name = "grdDataOrder";
            this.grdDataOrder.ReadOnly = true;
            this.grdDataOrder.ShowHeaderCellButtons = true;
            this.grdDataOrder.ThemeName = "AlmevanTheme";
            this.grdDataOrder.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataOrder_DeleteAll_Clicked);
            this.grdDataOrder.MoveUpClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataOrder_MoveUpClick);
            this.grdDataOrder.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdDataOrder_RowAdded);
            this.grdDataOrder.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataOrder_CheckAll_Clicked);
            this.grdDataOrder.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdDataOrder_CustomSorting);
            this.grdDataOrder.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataOrder_RowSelectionChanged);
            this.grdDataOrder.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataOrder_CellValueChanged);
            this.grdDataOrder.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataOrder_DragEnter);
            this.grdDataOrder.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataOrder_CellEditorInitialized);
            this.grdDataOrder.MoveDownClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataOrder_MoveDownClick);
            this.grdDataOrder.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataOrder_DragDrop);
            // 
            // LogDataOrderControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdDataOrder);
            this.Name = "LogDataOrderControl";
            ((System.ComponentModel.ISupportInitialize)(this.grdDataOrder.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataOrder)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;
        private Almevan.Shared.UI.CxGridView grdDataOrder;
    }
}
