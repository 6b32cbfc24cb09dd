namespace Almevan.Shared.HL7.UI {

   partial class DataFilterControl {

      private System.ComponentModel.IContainer components = null;

      #region Component Designer generated code

      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         Almevan.Shared.UI.CustomCheckBoxColumn enabledColumn = new Almevan.Shared.UI.CustomCheckBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn operatorTypeColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewTextBoxColumn openingParenthesesColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn segmentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn fieldColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewTextBoxColumn fieldRepetitionColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn componentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn subComponentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn isTypeColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewComboBoxColumn operationTypeColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
         Telerik.WinControls.UI.GridViewTextBoxColumn criteriaColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
         Telerik.WinControls.UI.GridViewTextBoxColumn closingParenthesesColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
         Telerik.WinControls.UI.GridViewTextBoxColumn descriptionColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
         Almevan.Shared.UI.CustomDeleteColumn deleteColumn = new Almevan.Shared.UI.CustomDeleteColumn();
         this.grdDataFilters = new Almevan.Shared.UI.CxGridView();
         ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters.MasterTemplate)).BeginInit();
         this.SuspendLayout();
         // 
         // grdDataFilters
         // 
         this.grdDataFilters.AccessibleName = "grdDataFilters";
         this.grdDataFilters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
         this.grdDataFilters.AllowDrop = true;
         this.grdDataFilters.AllowUserToAddRows = true;
         this.grdDataFilters.AllowUserToDeleteRows = true;
         this.grdDataFilters.BackColor = System.Drawing.Color.White;
         this.grdDataFilters.Dock = System.Windows.Forms.DockStyle.Fill;
         this.grdDataFilters.Location = new System.Drawing.Point(0, 0);
         // 
         // 
         // 
         this.grdDataFilters.MasterTemplate.AllowAddNewRow = false;
         this.grdDataFilters.MasterTemplate.AllowCellContextMenu = false;
         this.grdDataFilters.MasterTemplate.AllowColumnChooser = false;
         this.grdDataFilters.MasterTemplate.AllowColumnHeaderContextMenu = false;
         this.grdDataFilters.MasterTemplate.AllowColumnReorder = false;
         this.grdDataFilters.MasterTemplate.AllowDeleteRow = false;
         this.grdDataFilters.MasterTemplate.AllowRowResize = false;
         this.grdDataFilters.MasterTemplate.AutoGenerateColumns = false;
         enabledColumn.AllowResize = false;
         enabledColumn.AllowSort = false;
         enabledColumn.FieldName = "Enabled";
         enabledColumn.HeaderText = "";
         enabledColumn.MinWidth = 45;
         enabledColumn.Name = "Enabled";
         enabledColumn.Width = 45;
         operatorTypeColumn.AllowFiltering = false;
         operatorTypeColumn.AllowResize = false;
         operatorTypeColumn.FieldName = "OperatorType";
         operatorTypeColumn.HeaderText = "AND/OR";
         operatorTypeColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         operatorTypeColumn.MaxWidth = 70;
         operatorTypeColumn.MinWidth = 70;
         operatorTypeColumn.Name = "OperatorType";
         operatorTypeColumn.Width = 70;
         openingParenthesesColumn.AllowFiltering = false;
         openingParenthesesColumn.AllowResize = false;
         openingParenthesesColumn.FieldName = "OpeningParentheses";
         openingParenthesesColumn.HeaderText = "";
         openingParenthesesColumn.MaxWidth = 30;
         openingParenthesesColumn.MinWidth = 30;
         openingParenthesesColumn.Name = "OpeningParentheses";
         openingParenthesesColumn.Width = 30;
         segmentColumn.AllowSort = false;
         segmentColumn.FieldName = "Segment";
         segmentColumn.HeaderText = "SEGMENT";
         segmentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         segmentColumn.MaxWidth = 80;
         segmentColumn.MinWidth = 80;
         segmentColumn.Name = "Segment";
         segmentColumn.Width = 80;
         fieldColumn.FieldName = "Field";
         fieldColumn.HeaderText = "FIELD";
         fieldColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         fieldColumn.MinWidth = 58;
         fieldColumn.Name = "Field";
         fieldColumn.Width = 58;
         fieldRepetitionColumn.AllowResize = false;
         fieldRepetitionColumn.FieldName = "FieldRepetition";
         fieldRepetitionColumn.HeaderText = "FIELD #";
         fieldRepetitionColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         fieldRepetitionColumn.MinWidth = 70;
         fieldRepetitionColumn.Name = "FieldRepetition";
         fieldRepetitionColumn.Width = 70;
         componentColumn.FieldName = "Component";
         componentColumn.HeaderText = "COMPONENT";
         componentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         componentColumn.MinWidth = 98;
         componentColumn.Name = "Component";
         componentColumn.Width = 98;
         subComponentColumn.FieldName = "SubComponent";
         subComponentColumn.HeaderText = "SUB-COMPONENT";
         subComponentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         subComponentColumn.MinWidth = 120;
         subComponentColumn.Name = "SubComponent";
         subComponentColumn.Width = 120;
         isTypeColumn.AllowResize = false;
         isTypeColumn.FieldName = "IsType";
         isTypeColumn.HeaderText = "";
         isTypeColumn.MaxWidth = 40;
         isTypeColumn.MinWidth = 40;
         isTypeColumn.Name = "IsType";
         isTypeColumn.Width = 40;
         operationTypeColumn.AllowResize = false;
         operationTypeColumn.FieldName = "OperationType";
         operationTypeColumn.HeaderText = "OPERATOR";
         operationTypeColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         operationTypeColumn.MaxWidth = 88;
         operationTypeColumn.MinWidth = 88;
         operationTypeColumn.Name = "OperationType";
         operationTypeColumn.Width = 88;
         criteriaColumn.FieldName = "Criteria";
         criteriaColumn.HeaderText = "CRITERIA";
         criteriaColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         criteriaColumn.MinWidth = 78;
         criteriaColumn.Name = "Criteria";
         criteriaColumn.Width = 78;
         closingParenthesesColumn.AllowFiltering = false;
         closingParenthesesColumn.AllowResize = false;
         closingParenthesesColumn.FieldName = "ClosingParentheses";
         closingParenthesesColumn.HeaderText = "";
         closingParenthesesColumn.MinWidth = 30;
         closingParenthesesColumn.Name = "ClosingParentheses";
         closingParenthesesColumn.Width = 30;
         descriptionColumn.FieldName = "Description";
         descriptionColumn.HeaderText = "DESCRIPTION";
         descriptionColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
         descriptionColumn.MinWidth = 100;
         descriptionColumn.Name = "Description";
         descriptionColumn.Width = 100;
         deleteColumn.AllowFiltering = false;
         deleteColumn.AllowResize = false;
         deleteColumn.AllowSort = false;
         deleteColumn.HeaderText = "";
         deleteColumn.MinWidth = 30;
         deleteColumn.Name = "Delete";
         deleteColumn.Width = 30;
         this.grdDataFilters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            enabledColumn,
            operatorTypeColumn,
            openingParenthesesColumn,
            segmentColumn,
            fieldColumn,
            fieldRepetitionColumn,
            componentColumn,
            subComponentColumn,
            isTypeColumn,
            operationTypeColumn,
            criteriaColumn,
            closingParenthesesColumn,
            descriptionColumn,
            deleteColumn});
         this.grdDataFilters.MasterTemplate.EnableFiltering = true;
         this.grdDataFilters.MasterTemplate.ShowFilteringRow = false;
         this.grdDataFilters.MasterTemplate.ShowHeaderCellButtons = true;
         this.grdDataFilters.MasterTemplate.ShowRowHeaderColumn = false;
         this.grdDataFilters.Name = "grdDataFilters";
         this.grdDataFilters.ShowHeaderCellButtons = true;
         this.grdDataFilters.Size = new System.Drawing.Size(562, 168);
         this.grdDataFilters.TabIndex = 0;
         this.grdDataFilters.Text = "cxGridView1";
         this.grdDataFilters.ThemeName = "AlmevanTheme";
         this.grdDataFilters.AddClick += new System.EventHandler<System.EventArgs>(this.grdDataFilters_AddClick);
         this.grdDataFilters.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataFilters_DeleteClick);
         this.grdDataFilters.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataFilters_Actions_Needed);
         this.grdDataFilters.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataFilters_DeleteAll_Clicked);
         this.grdDataFilters.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataFilters_CheckAll_Clicked);
         this.grdDataFilters.EditorRequired += new Telerik.WinControls.UI.EditorRequiredEventHandler(this.grdDataFilters_EditorRequired);
         this.grdDataFilters.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.grdDataFilters_CellBeginEdit);
         this.grdDataFilters.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataFilters_CellEditorInitialized);
         this.grdDataFilters.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataFilters_DragDrop);
         this.grdDataFilters.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataFilters_DragEnter);
         // 
         // DataFilterControl
         // 
         this.AccessibleName = "DataFilterControl";
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.White;
         this.Controls.Add(this.grdDataFilters);
         this.Name = "DataFilterControl";
         this.Size = new System.Drawing.Size(562, 168);
         ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters.MasterTemplate)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.grdDataFilters)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion

      private Almevan.Shared.UI.CxGridView grdDataFilters;
   }
}
