namespace Almevan.Conformance.Shared
{
    partial class SpecificationFilterControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecificationFilterControl));
            this.tabFilters = new Almevan.Shared.UI.TabControl();
            this.tabTriggerEvents = new Almevan.Shared.UI.TabPage();
            this.tabSegments = new Almevan.Shared.UI.TabPage();
            this.tabDataTypes = new Almevan.Shared.UI.TabPage();
            this.tabTables = new Almevan.Shared.UI.TabPage();
            this.btnApply = new Almevan.Shared.UI.Button();
            this.panActions = new System.Windows.Forms.Panel();
            this.panImportMode = new System.Windows.Forms.Panel();
            this.lblImportMode_KeepAll = new System.Windows.Forms.Label();
            this.lblImportMode_ReplaceAll = new System.Windows.Forms.Label();
            this.lblImportMode_ImportMissing = new System.Windows.Forms.Label();
            this.rdbImportMode_ImportMissing = new System.Windows.Forms.RadioButton();
            this.rdbImportMode_KeepAll = new System.Windows.Forms.RadioButton();
            this.lblImportMode = new System.Windows.Forms.Label();
            this.rdbImportMode_ReplaceAll = new System.Windows.Forms.RadioButton();
            this.panExportOptions = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.chkIncludeComponentsAndSubComponentsInSegmentTable = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkExcludeIgnoredElements = new System.Windows.Forms.CheckBox();
            this.lblExportOptions_ExportDescription = new System.Windows.Forms.Label();
            this.chkExportOptions_ExportDescription = new System.Windows.Forms.CheckBox();
            this.lblExportOptions = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkAppendExtraContentColumnsToMainGrid = new System.Windows.Forms.CheckBox();
            this.tabFilters.SuspendLayout();
            this.panActions.SuspendLayout();
            this.panImportMode.SuspendLayout();
            this.panExportOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabFilters
            // 
            this.tabFilters.Controls.Add(this.tabTriggerEvents);
            this.tabFilters.Controls.Add(this.tabSegments);
            this.tabFilters.Controls.Add(this.tabDataTypes);
            this.tabFilters.Controls.Add(this.tabTables);
            resources.ApplyResources(this.tabFilters, "tabFilters");
            this.tabFilters.Name = "tabFilters";
            this.tabFilters.SelectedIndex = 0;
            this.tabFilters.SelectedTab = this.tabTriggerEvents;
            // 
            // tabTriggerEvents
            // 
            this.tabTriggerEvents.BackColor = System.Drawing.Color.White;
            this.tabTriggerEvents.Displayed = false;
            resources.ApplyResources(this.tabTriggerEvents, "tabTriggerEvents");
            this.tabTriggerEvents.ImageIndex = -1;
            this.tabTriggerEvents.IsHighlighted = false;
            this.tabTriggerEvents.Name = "tabTriggerEvents";
            // 
            // tabSegments
            // 
            this.tabSegments.BackColor = System.Drawing.Color.White;
            this.tabSegments.Displayed = false;
            resources.ApplyResources(this.tabSegments, "tabSegments");
            this.tabSegments.ImageIndex = -1;
            this.tabSegments.IsHighlighted = false;
            this.tabSegments.Name = "tabSegments";
            // 
            // tabDataTypes
            // 
            this.tabDataTypes.BackColor = System.Drawing.Color.White;
            this.tabDataTypes.Displayed = false;
            resources.ApplyResources(this.tabDataTypes, "tabDataTypes");
            this.tabDataTypes.ImageIndex = -1;
            this.tabDataTypes.IsHighlighted = false;
            this.tabDataTypes.Name = "tabDataTypes";
            // 
            // tabTables
            // 
            this.tabTables.BackColor = System.Drawing.Color.White;
            this.tabTables.Displayed = false;
            resources.ApplyResources(this.tabTables, "tabTables");
            this.tabTables.ImageIndex = -1;
            this.tabTables.IsHighlighted = false;
            this.tabTables.Name = "tabTables";
            // 
            // btnApply
            // 
            resources.ApplyResources(this.btnApply, "btnApply");
            this.btnApply.BackColor = System.Drawing.Color.FromArgb(109, 105, 98);
            this.btnApply.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Secondary;
            this.btnApply.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnApply.FlatAppearance.BorderSize = 0;
            this.btnApply.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(144, 179, 0);
            this.btnApply.ForeColor = System.Drawing.Color.White;
            this.btnApply.Name = "btnApply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // panActions
            // 
            this.panActions.Controls.Add(this.btnApply);
            resources.ApplyResources(this.panActions, "panActions");
            this.panActions.Name = "panActions";
            // 
            // panImportMode
            // 
            resources.ApplyResources(this.panImportMode, "panImportMode");
            this.panImportMode.Controls.Add(this.lblImportMode_KeepAll);
            this.panImportMode.Controls.Add(this.lblImportMode_ReplaceAll);
            this.panImportMode.Controls.Add(this.lblImportMode_ImportMissing);
            this.panImportMode.Controls.Add(this.rdbImportMode_ImportMissing);
            this.panImportMode.Controls.Add(this.rdbImportMode_KeepAll);
            this.panImportMode.Controls.Add(this.lblImportMode);
            this.panImportMode.Controls.Add(this.rdbImportMode_ReplaceAll);
            this.panImportMode.Name = "panImportMode";
            // 
            // lblImportMode_KeepAll
            // 
            resources.ApplyResources(this.lblImportMode_KeepAll, "lblImportMode_KeepAll");
            this.lblImportMode_KeepAll.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblImportMode_KeepAll.Name = "lblImportMode_KeepAll";
            // 
            // lblImportMode_ReplaceAll
            // 
            resources.ApplyResources(this.lblImportMode_ReplaceAll, "lblImportMode_ReplaceAll");
            this.lblImportMode_ReplaceAll.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblImportMode_ReplaceAll.Name = "lblImportMode_ReplaceAll";
            // 
            // lblImportMode_ImportMissing
            // 
            resources.ApplyResources(this.lblImportMode_ImportMissing, "lblImportMode_ImportMissing");
            this.lblImportMode_ImportMissing.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblImportMode_ImportMissing.Name = "lblImportMode_ImportMissing";
            // 
            // rdbImportMode_ImportMissing
            // 
            resources.ApplyResources(this.rdbImportMode_ImportMissing, "rdbImportMode_ImportMissing");
            this.rdbImportMode_ImportMissing.Checked = true;
            this.rdbImportMode_ImportMissing.Name = "rdbImportMode_ImportMissing";
            this.rdbImportMode_ImportMissing.TabStop = true;
            this.rdbImportMode_ImportMissing.UseVisualStyleBackColor = true;
            // 
            // rdbImportMode_KeepAll
            // 
            resources.ApplyResources(this.rdbImportMode_KeepAll, "rdbImportMode_KeepAll");
            this.rdbImportMode_KeepAll.Name = "rdbImportMode_KeepAll";
            this.rdbImportMode_KeepAll.TabStop = true;
            this.rdbImportMode_KeepAll.UseVisualStyleBackColor = true;
            // 
            // lblImportMode
            // 
            resources.ApplyResources(this.lblImportMode, "lblImportMode");
            this.lblImportMode.Name = "lblImportMode";
            // 
            // rdbImportMode_ReplaceAll
            // 
            resources.ApplyResources(this.rdbImportMode_ReplaceAll, "rdbImportMode_ReplaceAll");
            this.rdbImportMode_ReplaceAll.Name = "rdbImportMode_ReplaceAll";
            this.rdbImportMode_ReplaceAll.TabStop = true;
            this.rdbImportMode_ReplaceAll.UseVisualStyleBackColor = true;
            // 
            // panExportOptions
            // 
            resources.ApplyResources(this.panExportOptions, "panExportOptions");
            this.panExportOptions.Controls.Add(this.label3);
            this.panExportOptions.Controls.Add(this.chkAppendExtraContentColumnsToMainGrid);
            this.panExportOptions.Controls.Add(this.label2);
            this.panExportOptions.Controls.Add(this.chkIncludeComponentsAndSubComponentsInSegmentTable);
            this.panExportOptions.Controls.Add(this.label1);
            this.panExportOptions.Controls.Add(this.chkExcludeIgnoredElements);
            this.panExportOptions.Controls.Add(this.lblExportOptions_ExportDescription);
            this.panExportOptions.Controls.Add(this.chkExportOptions_ExportDescription);
            this.panExportOptions.Controls.Add(this.lblExportOptions);
            this.panExportOptions.Name = "panExportOptions";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.label2.Name = "label2";
            // 
            // chkIncludeComponentsAndSubComponentsInSegmentTable
            // 
            resources.ApplyResources(this.chkIncludeComponentsAndSubComponentsInSegmentTable, "chkIncludeComponentsAndSubComponentsInSegmentTable");
            this.chkIncludeComponentsAndSubComponentsInSegmentTable.Checked = true;
            this.chkIncludeComponentsAndSubComponentsInSegmentTable.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeComponentsAndSubComponentsInSegmentTable.Name = "chkIncludeComponentsAndSubComponentsInSegmentTable";
            this.chkIncludeComponentsAndSubComponentsInSegmentTable.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.label1.Name = "label1";
            // 
            // chkExcludeIgnoredElements
            // 
            resources.ApplyResources(this.chkExcludeIgnoredElements, "chkExcludeIgnoredElements");
            this.chkExcludeIgnoredElements.Checked = true;
            this.chkExcludeIgnoredElements.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkExcludeIgnoredElements.Name = "chkExcludeIgnoredElements";
            this.chkExcludeIgnoredElements.UseVisualStyleBackColor = true;
            // 
            // lblExportOptions_ExportDescription
            // 
            resources.ApplyResources(this.lblExportOptions_ExportDescription, "lblExportOptions_ExportDescription");
            this.lblExportOptions_ExportDescription.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.lblExportOptions_ExportDescription.Name = "lblExportOptions_ExportDescription";
            // 
            // chkExportOptions_ExportDescription
            // 
            resources.ApplyResources(this.chkExportOptions_ExportDescription, "chkExportOptions_ExportDescription");
            this.chkExportOptions_ExportDescription.Checked = true;
            this.chkExportOptions_ExportDescription.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkExportOptions_ExportDescription.Name = "chkExportOptions_ExportDescription";
            this.chkExportOptions_ExportDescription.UseVisualStyleBackColor = true;
            // 
            // lblExportOptions
            // 
            resources.ApplyResources(this.lblExportOptions, "lblExportOptions");
            this.lblExportOptions.Name = "lblExportOptions";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.Color.FromArgb(109, 104, 98);
            this.label3.Name = "label3";
            // 
            // chkAppendExtraContentColumnsToMainGrid
            // 
            resources.ApplyResources(this.chkAppendExtraContentColumnsToMainGrid, "chkAppendExtraContentColumnsToMainGrid");
            this.chkAppendExtraContentColumnsToMainGrid.Checked = true;
            this.chkAppendExtraContentColumnsToMainGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAppendExtraContentColumnsToMainGrid.Name = "chkAppendExtraContentColumnsToMainGrid";
            this.chkAppendExtraContentColumnsToMainGrid.UseVisualStyleBackColor = true;
            // 
            // SpecificationFilterControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabFilters);
            this.Controls.Add(this.panExportOptions);
            this.Controls.Add(this.panImportMode);
            this.Controls.Add(this.panActions);
            this.Name = "SpecificationFilterControl";
            this.tabFilters.ResumeLayout(false);
            this.panActions.ResumeLayout(false);
            this.panImportMode.ResumeLayout(false);
            this.panImportMode.PerformLayout();
            this.panExportOptions.ResumeLayout(false);
            this.panExportOptions.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Almevan.Shared.UI.Button btnApply;
        private Almevan.Shared.UI.TabControl tabFilters;
        private Almevan.Shared.UI.TabPage tabTriggerEvents;
        private Almevan.Shared.UI.TabPage tabSegments;
        private Almevan.Shared.UI.TabPage tabDataTypes;
        private Almevan.Shared.UI.TabPage tabTables;
        private System.Windows.Forms.Panel panActions;
        private System.Windows.Forms.Panel panImportMode;
        private System.Windows.Forms.RadioButton rdbImportMode_ImportMissing;
        private System.Windows.Forms.RadioButton rdbImportMode_KeepAll;
        private System.Windows.Forms.Label lblImportMode;
        private System.Windows.Forms.RadioButton rdbImportMode_ReplaceAll;
        private System.Windows.Forms.Label lblImportMode_ImportMissing;
        private System.Windows.Forms.Label lblImportMode_KeepAll;
        private System.Windows.Forms.Label lblImportMode_ReplaceAll;
        private System.Windows.Forms.Panel panExportOptions;
        private System.Windows.Forms.Label lblExportOptions_ExportDescription;
        private System.Windows.Forms.CheckBox chkExportOptions_ExportDescription;
        private System.Windows.Forms.Label lblExportOptions;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkIncludeComponentsAndSubComponentsInSegmentTable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkExcludeIgnoredElements;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkAppendExtraContentColumnsToMainGrid;
    }
}
