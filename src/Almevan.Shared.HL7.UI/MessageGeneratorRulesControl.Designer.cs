namespace Almevan.Shared.HL7.UI
{
    partial class MessageGeneratorRulesControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer sptMain;
        private Almevan.Shared.UI.TabControl tabControlFields;
        private Almevan.Shared.UI.TabPage tabPageField;
        private Almevan.Shared.UI.TabPage tabPageDataType;
        private Almevan.Shared.UI.CxGridView grdFields;
        private Almevan.Shared.UI.CxGridView grdDataTypes;
        private Almevan.Shared.UI.LinkLabel lblReferenceProfileNeeded;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn fieldsEnabledColumn = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn segmentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn segmentRepetitionColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn fieldColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn fieldRepetitionColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn componentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn subComponentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn fieldsDeleteColumn = new Almevan.Shared.UI.CustomDeleteColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn dataTypesEnabledColumn = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn dataTypeColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn dataTypeComponentColumn = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn dataTypesDeleteColumn = new Almevan.Shared.UI.CustomDeleteColumn();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.tabControlFields = new Almevan.Shared.UI.TabControl();
            this.tabPageField = new Almevan.Shared.UI.TabPage();
            this.grdFields = new Almevan.Shared.UI.CxGridView();
            this.tabPageDataType = new Almevan.Shared.UI.TabPage();
            this.lblReferenceProfileNeeded = new Almevan.Shared.UI.LinkLabel();
            this.grdDataTypes = new Almevan.Shared.UI.CxGridView();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.tabControlFields.SuspendLayout();
            this.tabPageField.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).BeginInit();
            this.tabPageDataType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypes.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 0);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.sptMain.Panel1.Controls.Add(this.tabControlFields);
            this.sptMain.Size = new System.Drawing.Size(562, 697);
            this.sptMain.SplitterDistance = 356;
            this.sptMain.TabIndex = 0;
            // 
            // tabControlFields
            // 
            this.tabControlFields.AccessibleName = "tabControlFields";
            this.tabControlFields.Controls.Add(this.tabPageField);
            this.tabControlFields.Controls.Add(this.tabPageDataType);
            this.tabControlFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlFields.Location = new System.Drawing.Point(0, 0);
            this.tabControlFields.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlFields.Name = "tabControlFields";
            this.tabControlFields.SelectedIndex = 0;
            this.tabControlFields.SelectedTab = this.tabPageField;
            this.tabControlFields.Size = new System.Drawing.Size(562, 356);
            this.tabControlFields.TabIndex = 0;
            this.tabControlFields.Text = "tabControl1";
            this.tabControlFields.SelectedIndexChanged += new System.EventHandler(this.tabControlFields_SelectedIndexChanged);
            // 
            // tabPageField
            // 
            this.tabPageField.AccessibleName = "tabPageField";
            this.tabPageField.BackColor = System.Drawing.Color.White;
            this.tabPageField.Controls.Add(this.grdFields);
            this.tabPageField.Displayed = true;
            this.tabPageField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageField.ImageIndex = -1;
            this.tabPageField.IsHighlighted = false;
            this.tabPageField.Location = new System.Drawing.Point(4, 30);
            this.tabPageField.Name = "tabPageField";
            this.tabPageField.Size = new System.Drawing.Size(554, 322);
            this.tabPageField.TabIndex = 0;
            this.tabPageField.Text = "Fields";
            // 
            // grdFields
            // 
            this.grdFields.AccessibleName = "grdFields";
            this.grdFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdFields.AllowBoundModeRowReorder = true;
            this.grdFields.AllowDrop = true;
            this.grdFields.AllowUserToAddRows = true;
            this.grdFields.AllowUserToDeleteRows = true;
            this.grdFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdFields.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdFields.MasterTemplate.AllowAddNewRow = false;
            this.grdFields.MasterTemplate.AllowCellContextMenu = false;
            this.grdFields.MasterTemplate.AllowColumnChooser = false;
            this.grdFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdFields.MasterTemplate.AllowColumnReorder = false;
            this.grdFields.MasterTemplate.AllowDeleteRow = false;
            this.grdFields.MasterTemplate.AllowRowReorder = true;
            this.grdFields.MasterTemplate.AllowRowResize = false;
            this.grdFields.MasterTemplate.AutoGenerateColumns = false;
            this.grdFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            fieldsEnabledColumn.AllowReorder = false;
            fieldsEnabledColumn.AllowResize = false;
            fieldsEnabledColumn.AllowSort = false;
            fieldsEnabledColumn.FieldName = "Enabled";
            fieldsEnabledColumn.HeaderText = "";
            fieldsEnabledColumn.MaxWidth = 45;
            fieldsEnabledColumn.MinWidth = 45;
            fieldsEnabledColumn.Name = "Enabled";
            fieldsEnabledColumn.Width = 45;
            segmentColumn.AllowResize = false;
            segmentColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            segmentColumn.HeaderText = "SEGMENT";
            segmentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            segmentColumn.MaxWidth = 75;
            segmentColumn.MinWidth = 75;
            segmentColumn.Name = "Segment";
            segmentColumn.Width = 75;
            segmentRepetitionColumn.AllowResize = false;
            segmentRepetitionColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            segmentRepetitionColumn.FieldName = "SegmentRepetitionValue";
            segmentRepetitionColumn.HeaderText = "SEG #";
            segmentRepetitionColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            segmentRepetitionColumn.MaxWidth = 50;
            segmentRepetitionColumn.MinWidth = 50;
            segmentRepetitionColumn.Name = "SegmentRepetition";
            fieldColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            fieldColumn.HeaderText = "FIELD";
            fieldColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            fieldColumn.MinWidth = 65;
            fieldColumn.Name = "Field";
            fieldColumn.Width = 98;
            fieldRepetitionColumn.AllowResize = false;
            fieldRepetitionColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            fieldRepetitionColumn.FieldName = "FieldRepetitionValue";
            fieldRepetitionColumn.HeaderText = "FIELD #";
            fieldRepetitionColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            fieldRepetitionColumn.MaxWidth = 60;
            fieldRepetitionColumn.MinWidth = 60;
            fieldRepetitionColumn.Name = "FieldRepetition";
            fieldRepetitionColumn.Width = 60;
            componentColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            componentColumn.HeaderText = "COMPONENT";
            componentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            componentColumn.MinWidth = 90;
            componentColumn.Name = "Component";
            componentColumn.Width = 92;
            subComponentColumn.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            subComponentColumn.HeaderText = "SUB-COMPONENT";
            subComponentColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            subComponentColumn.MinWidth = 110;
            subComponentColumn.Name = "SubComponent";
            subComponentColumn.Width = 110;
            fieldsDeleteColumn.AllowReorder = false;
            fieldsDeleteColumn.AllowResize = false;
            fieldsDeleteColumn.AllowSort = false;
            fieldsDeleteColumn.HeaderText = "";
            fieldsDeleteColumn.MaxWidth = 30;
            fieldsDeleteColumn.MinWidth = 30;
            fieldsDeleteColumn.Name = "Delete";
            fieldsDeleteColumn.Width = 30;
            this.grdFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            fieldsEnabledColumn,
            segmentColumn,
            segmentRepetitionColumn,
            fieldColumn,
            fieldRepetitionColumn,
            componentColumn,
            subComponentColumn,
            fieldsDeleteColumn});
            this.grdFields.MasterTemplate.EnableFiltering = true;
            this.grdFields.MasterTemplate.ShowFilteringRow = false;
            this.grdFields.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdFields.Name = "grdFields";
            this.grdFields.Size = new System.Drawing.Size(554, 322);
            this.grdFields.TabIndex = 0;
            this.grdFields.ThemeName = "AlmevanTheme";
            this.grdFields.AddClick += new System.EventHandler<System.EventArgs>(this.grdFields_AddClick);
            this.grdFields.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdFields_DeleteClick);
            this.grdFields.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdFields_RowAdded);
            this.grdFields.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdFields_RowSelectionChanged);
            this.grdFields.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdFields_Actions_Needed);
            this.grdFields.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdFields_DeleteAll_Clicked);
            this.grdFields.RowMoved += new System.EventHandler<Almevan.Shared.UI.RowMovedEventArgs>(this.grdFields_RowMoved);
            this.grdFields.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdFields_CellEditorInitialized);
            this.grdFields.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdFields_CellValueChanged);
            this.grdFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdFields_DragDrop);
            this.grdFields.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdFields_DragEnter);
            // 
            // tabPageDataType
            // 
            this.tabPageDataType.AccessibleName = "tabPageDataType";
            this.tabPageDataType.BackColor = System.Drawing.Color.White;
            this.tabPageDataType.Controls.Add(this.lblReferenceProfileNeeded);
            this.tabPageDataType.Controls.Add(this.grdDataTypes);
            this.tabPageDataType.Displayed = true;
            this.tabPageDataType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageDataType.ImageIndex = -1;
            this.tabPageDataType.IsHighlighted = false;
            this.tabPageDataType.Location = new System.Drawing.Point(4, 30);
            this.tabPageDataType.Name = "tabPageDataType";
            this.tabPageDataType.Size = new System.Drawing.Size(554, 322);
            this.tabPageDataType.TabIndex = 1;
            this.tabPageDataType.Text = "Data Types";
            // 
            // lblReferenceProfileNeeded
            // 
            this.lblReferenceProfileNeeded.AccessibleName = "lblReferenceProfileNeeded";
            this.lblReferenceProfileNeeded.ActiveLinkColor = System.Drawing.Color.FromArgb(144, 180, 62);
            this.lblReferenceProfileNeeded.DisabledLinkColor = System.Drawing.Color.FromArgb(208, 202, 194);
            this.lblReferenceProfileNeeded.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReferenceProfileNeeded.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblReferenceProfileNeeded.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblReferenceProfileNeeded.LinkArea = new System.Windows.Forms.LinkArea(0, 26);
            this.lblReferenceProfileNeeded.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblReferenceProfileNeeded.LinkColor = System.Drawing.Color.FromArgb(22, 116, 178);
            this.lblReferenceProfileNeeded.Location = new System.Drawing.Point(0, 0);
            this.lblReferenceProfileNeeded.Name = "lblReferenceProfileNeeded";
            this.lblReferenceProfileNeeded.Padding = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.lblReferenceProfileNeeded.Size = new System.Drawing.Size(554, 322);
            this.lblReferenceProfileNeeded.TabIndex = 3;
            this.lblReferenceProfileNeeded.TabStop = true;
            this.lblReferenceProfileNeeded.Text = "Select a Reference Profile to enable Data Type rules.";
            this.lblReferenceProfileNeeded.UseCompatibleTextRendering = true;
            this.lblReferenceProfileNeeded.VisitedLinkColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.lblReferenceProfileNeeded.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblReferenceProfileNeeded_LinkClicked);
            // 
            // grdDataTypes
            // 
            this.grdDataTypes.AccessibleName = "grdDataTypes";
            this.grdDataTypes.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdDataTypes.AllowBoundModeRowReorder = true;
            this.grdDataTypes.AllowDrop = true;
            this.grdDataTypes.AllowUserToAddRows = true;
            this.grdDataTypes.AllowUserToDeleteRows = true;
            this.grdDataTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataTypes.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdDataTypes.MasterTemplate.AllowAddNewRow = false;
            this.grdDataTypes.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataTypes.MasterTemplate.AllowColumnChooser = false;
            this.grdDataTypes.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataTypes.MasterTemplate.AllowColumnReorder = false;
            this.grdDataTypes.MasterTemplate.AllowDeleteRow = false;
            this.grdDataTypes.MasterTemplate.AllowRowReorder = true;
            this.grdDataTypes.MasterTemplate.AllowRowResize = false;
            this.grdDataTypes.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataTypes.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            dataTypesEnabledColumn.AllowResize = false;
            dataTypesEnabledColumn.AllowSort = false;
            dataTypesEnabledColumn.FieldName = "Enabled";
            dataTypesEnabledColumn.HeaderText = "";
            dataTypesEnabledColumn.MaxWidth = 45;
            dataTypesEnabledColumn.MinWidth = 45;
            dataTypesEnabledColumn.Name = "Enabled";
            dataTypesEnabledColumn.Width = 45;
            dataTypeColumn.AllowReorder = false;
            dataTypeColumn.AllowResize = false;
            dataTypeColumn.FieldName = "DataType";
            dataTypeColumn.HeaderText = "DATA TYPE";
            dataTypeColumn.MaxWidth = 88;
            dataTypeColumn.MinWidth = 88;
            dataTypeColumn.Name = "DataType";
            dataTypeColumn.Width = 88;
            dataTypeComponentColumn.AllowReorder = false;
            dataTypeComponentColumn.HeaderText = "COMPONENT";
            dataTypeComponentColumn.Name = "Component";
            dataTypeComponentColumn.Width = 393;
            dataTypesDeleteColumn.AllowResize = false;
            dataTypesDeleteColumn.AllowSort = false;
            dataTypesDeleteColumn.HeaderText = "";
            dataTypesDeleteColumn.MaxWidth = 30;
            dataTypesDeleteColumn.MinWidth = 30;
            dataTypesDeleteColumn.Name = "Delete";
            dataTypesDeleteColumn.Width = 30;
            this.grdDataTypes.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            dataTypesEnabledColumn,
            dataTypeColumn,
            dataTypeComponentColumn,
            dataTypesDeleteColumn});
            this.grdDataTypes.MasterTemplate.EnableFiltering = true;
            this.grdDataTypes.MasterTemplate.ShowFilteringRow = false;
            this.grdDataTypes.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataTypes.Name = "grdDataTypes";
            this.grdDataTypes.Size = new System.Drawing.Size(554, 322);
            this.grdDataTypes.TabIndex = 0;
            this.grdDataTypes.Text = "cxGridView1";
            this.grdDataTypes.ThemeName = "AlmevanTheme";
            this.grdDataTypes.AddClick += new System.EventHandler<System.EventArgs>(this.grdDataTypes_AddClick);
            this.grdDataTypes.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataTypes_DeleteClick);
            this.grdDataTypes.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdDataTypes_RowAdded);
            this.grdDataTypes.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataTypes_RowSelectionChanged);
            this.grdDataTypes.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataTypes_Actions_Needed);
            this.grdDataTypes.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataTypes_DeleteAll_Clicked);
            this.grdDataTypes.RowMoved += new System.EventHandler<Almevan.Shared.UI.RowMovedEventArgs>(this.grdDataTypes_RowMoved);
            this.grdDataTypes.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataTypes_CellEditorInitialized);
            this.grdDataTypes.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataTypes_CellValueChanged);
            this.grdDataTypes.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataTypes_DragDrop);
            this.grdDataTypes.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataTypes_DragEnter);
            // 
            // MessageGeneratorRulesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sptMain);
            this.Name = "MessageGeneratorRulesControl";
            this.Size = new System.Drawing.Size(562, 697);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.tabControlFields.ResumeLayout(false);
            this.tabPageField.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdFields.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFields)).EndInit();
            this.tabPageDataType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypes.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypes)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
