using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Telerik.WinControls.UI;

namespace Almevan.Conformance.Shared
{
    public partial class GapAnalysisResultControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Creates the controls of the result screen: the header (both profiles, the sending system, the Filter messages
        /// link), the element filter on the left of the split and, on its right, the accordion of the trigger event,
        /// segment, field and table differences: each a panel with its header (expand button, title, filter button) and
        /// the grids of both sides with the tasks grid between them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tipMain = new ToolTip(components);
            SuspendLayout();

            picLeftSpecificationStatus = new Almevan.Shared.UI.PictureBox { Name = "picLeftSpecificationStatus", Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.CenterImage };
            picRightSpecificationStatus = new Almevan.Shared.UI.PictureBox { Name = "picRightSpecificationStatus", Size = new Size(16, 16), SizeMode = PictureBoxSizeMode.CenterImage };
            picSendingSystemType = new System.Windows.Forms.PictureBox { Name = "picSendingSystemType", Size = new Size(32, 16), SizeMode = PictureBoxSizeMode.CenterImage };
            lblLeftSpecificationName = new Label { Name = "lblLeftSpecificationName", AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            lblRightSpecificationName = new Label { Name = "lblRightSpecificationName", AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            lblFilterMessages = new Almevan.Shared.UI.LinkLabel { Name = "lblFilterMessages", AutoSize = true, Text = "Filter messages...", Visible = false };
            tlpLeftHeader = new TableLayoutPanel { Name = "tlpLeftHeader", AutoSize = true, ColumnCount = 2, RowCount = 1 };
            tlpLeftHeader.Controls.AddRange(new Control[] { picLeftSpecificationStatus, lblLeftSpecificationName });
            tlpRightHeader = new TableLayoutPanel { Name = "tlpRightHeader", AutoSize = true, ColumnCount = 2, RowCount = 1 };
            tlpRightHeader.Controls.AddRange(new Control[] { picRightSpecificationStatus, lblRightSpecificationName });
            tlpHeader = new TableLayoutPanel { Name = "tlpHeader", Dock = DockStyle.Top, AutoSize = true, ColumnCount = 4, RowCount = 1 };
            tlpHeader.Controls.AddRange(new Control[] { tlpLeftHeader, picSendingSystemType, tlpRightHeader, lblFilterMessages });
            lblFilterMessages.LinkClicked += labelFilterMessages_LinkClicked;
            tlpHeader.SizeChanged += tlpHeader_SizeChanged;

            panTriggerEvent = CreateDifferencePanel("TriggerEvent", out panTriggerEventHeader, out pbTriggerEvent, out lblTriggerEvent, out pbTriggerEventFilter, out tlpTriggerEvent, out lblNoTriggerEventSelected, TriggerEventHeader_Click, pbTriggerEventFilter_Click,
                grdTriggerEvent1 = CreateGrid("grdTriggerEvent1", "MsgStructID", "TriggerEvent", "EventDesc"), grdTriggerEventTasks = CreateGrid("grdTriggerEventTasks"), grdTriggerEvent2 = CreateGrid("grdTriggerEvent2", "MsgStructID", "TriggerEvent", "EventDesc"));
            panSegment = CreateDifferencePanel("Segment", out panSegmentHeader, out pbSegment, out lblSegment, out pbSegmentFilter, out tlpSegment, out lblNoSegmentSelected, SegmentHeader_Click, pbSegmentFilter_Click,
                grdSegment1 = CreateGrid("grdSegment1", "EventId", "Name", "Position", "Usage*", "Max"), grdSegmentTasks = CreateGrid("grdSegmentTasks"), grdSegment2 = CreateGrid("grdSegment2", "EventId", "Name", "Position", "Usage*", "Max"));
            panField = CreateDifferencePanel("Field", out panFieldHeader, out pbField, out lblField, out pbFieldFilter, out tlpField, out lblNoFieldSelected, FieldHeader_Click, pbFieldFilter_Click,
                grdField1 = CreateGrid("grdField1", "Position", "Name", "Usage*", "Max", "Length", "DataType*", "Table*", "Entries"), grdFieldTasks = CreateGrid("grdFieldTasks"), grdField2 = CreateGrid("grdField2", "Position", "Name", "Usage*", "Max", "Length", "DataType*", "Table*", "Entries"));
            panTable = CreateDifferencePanel("Table", out panTableHeader, out pbTable, out lblTable, out pbTableFilter, out tlpTable, out lblNoTableSelected, TableHeader_Click, pbTableFilter_Click,
                grdTable1 = CreateGrid("grdTable1", "TableId", "Description", "Value", "Comment"), grdTableTasks = CreateGrid("grdTableTasks"), grdTable2 = CreateGrid("grdTable2", "TableId", "Description", "Value", "Comment"));

            WireGrid(grdTriggerEvent1, grdTriggerEvent1_CellBeginEdit, null, grdTriggerEvent1_CellFormatting, grdTriggerEvent1_CellValuePushed, grdTriggerEvent1_ColumnWidthChanged, grdTriggerEvent1_ContextMenuOpening, grdTriggerEvent1_SelectionChanged, grdTriggerEvent1_ToolTipTextNeeded, grdTriggerEvent1_ColumnVisibilityChanged, grdTriggerEvent1_Actions_Needed);
            WireGrid(grdTriggerEvent2, grdTriggerEvent2_CellBeginEdit, null, grdTriggerEvent2_CellFormatting, grdTriggerEvent2_CellValuePushed, grdTriggerEvent2_ColumnWidthChanged, grdTriggerEvent2_ContextMenuOpening, grdTriggerEvent2_SelectionChanged, grdTriggerEvent2_ToolTipTextNeeded, grdTriggerEvent2_ColumnVisibilityChanged, grdTriggerEvent2_Actions_Needed);
            WireGrid(grdSegment1, grdSegment1_CellBeginEdit, grdSegment1_CellEditorInitialized, grdSegment1_CellFormatting, grdSegment1_CellValuePushed, grdSegment1_ColumnWidthChanged, grdSegment1_ContextMenuOpening, grdSegment1_SelectionChanged, grdSegment1_ToolTipTextNeeded, grdSegment1_ColumnVisibilityChanged, grdSegment1_Actions_Needed);
            WireGrid(grdSegment2, grdSegment2_CellBeginEdit, grdSegment2_CellEditorInitialized, grdSegment2_CellFormatting, grdSegment2_CellValuePushed, grdSegment2_ColumnWidthChanged, grdSegment2_ContextMenuOpening, grdSegment2_SelectionChanged, grdSegment2_ToolTipTextNeeded, grdSegment2_ColumnVisibilityChanged, grdSegment2_Actions_Needed);
            WireGrid(grdField1, grdField1_CellBeginEdit, grdField1_CellEditorInitialized, grdField1_CellFormatting, grdField1_CellValuePushed, grdField1_ColumnWidthChanged, grdField1_ContextMenuOpening, grdField1_SelectionChanged, grdField1_ToolTipTextNeeded, grdField1_ColumnVisibilityChanged, grdField1_Actions_Needed);
            WireGrid(grdField2, grdField2_CellBeginEdit, grdField2_CellEditorInitialized, grdField2_CellFormatting, grdField2_CellValuePushed, grdField2_ColumnWidthChanged, grdField2_ContextMenuOpening, grdField2_SelectionChanged, grdField2_ToolTipTextNeeded, grdField2_ColumnVisibilityChanged, grdField2_Actions_Needed);
            WireGrid(grdTable1, grdTable1_CellBeginEdit, null, grdTable1_CellFormatting, grdTable1_CellValuePushed, grdTable1_ColumnWidthChanged, grdTable1_ContextMenuOpening, grdTable1_SelectionChanged, grdTable1_ToolTipTextNeeded, grdTable1_ColumnVisibilityChanged, grdTable1_Actions_Needed);
            WireGrid(grdTable2, grdTable2_CellBeginEdit, null, grdTable2_CellFormatting, grdTable2_CellValuePushed, grdTable2_ColumnWidthChanged, grdTable2_ContextMenuOpening, grdTable2_SelectionChanged, grdTable2_ToolTipTextNeeded, grdTable2_ColumnVisibilityChanged, grdTable2_Actions_Needed);
            WireTasksGrid(grdTriggerEventTasks, grdTriggerEventTasks_Actions_Needed, grdTriggerEventTasks_CellValueNeeded, grdTriggerEventTasks_SelectionChanged);
            WireTasksGrid(grdSegmentTasks, grdSegmentTasks_Actions_Needed, grdSegmentTasks_CellValueNeeded, grdSegmentTasks_SelectionChanged);
            WireTasksGrid(grdFieldTasks, grdFieldTasks_Actions_Needed, grdFieldTasks_CellValueNeeded, grdFieldTasks_SelectionChanged);
            WireTasksGrid(grdTableTasks, grdTableTasks_Actions_Needed, grdTableTasks_CellValueNeeded, grdTableTasks_SelectionChanged);

            panAccordeon = new Panel { Name = "panAccordeon", Dock = DockStyle.Fill };
            panAccordeon.Controls.AddRange(new Control[] { panTriggerEvent, panSegment, panField, panTable });
            splitContainer1 = new SplitContainer { Name = "splitContainer1", Dock = DockStyle.Fill, Size = new Size(1000, 574), SplitterDistance = 250 };
            splitContainer1.Panel2.Controls.Add(panAccordeon);

            Controls.Add(splitContainer1);
            Controls.Add(tlpHeader);
            Name = "GapAnalysisResultControl";
            Size = new Size(1000, 600);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Creates the panel of a kind of difference: its header (expand button, title, filter button) and its grids.
        /// </summary>
        private RadPanel CreateDifferencePanel(string name, out Panel header, out System.Windows.Forms.PictureBox expand, out Label title, out System.Windows.Forms.PictureBox filter, out TableLayoutPanel grids, out Label noSelection, EventHandler headerClick, EventHandler filterClick, CxGridView grid1, CxGridView tasks, CxGridView grid2)
        {
            expand = new System.Windows.Forms.PictureBox { Name = "pb" + name, Dock = DockStyle.Left, Width = 24, SizeMode = PictureBoxSizeMode.CenterImage };
            title = new Label { Name = "lbl" + name, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Font = new Font(Font, FontStyle.Bold) };
            filter = new System.Windows.Forms.PictureBox { Name = "pb" + name + "Filter", Dock = DockStyle.Right, Width = 24, SizeMode = PictureBoxSizeMode.CenterImage };
            header = new Panel { Name = "pan" + name + "Header", Dock = DockStyle.Top, Height = 26 };
            header.Controls.AddRange(new Control[] { title, expand, filter });
            grids = new TableLayoutPanel { Name = "tlp" + name, Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1, Visible = false };
            grids.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            grids.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30));
            grids.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            grids.Controls.AddRange(new Control[] { grid1, tasks, grid2 });
            noSelection = new Label { Name = "lblNo" + name + "Selected", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "No element selected." };
            var panel = new RadPanel { Name = "pan" + name, Dock = DockStyle.Top, Height = 150, MinimumSize = new Size(0, 26) };
            panel.Controls.AddRange(new Control[] { grids, noSelection, header });
            title.Click += headerClick;
            expand.Click += headerClick;
            filter.Click += filterClick;
            return panel;
        }

        /// <summary>
        /// Creates a difference grid with its columns, named after the properties of its entries ("*": a drop-down
        /// column); without columns, the tasks grid (a check of the rows that differ).
        /// </summary>
        private static CxGridView CreateGrid(string name, params string[] columns)
        {
            var grid = new CxGridView { Name = name, Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            grid.MasterTemplate.AllowAddNewRow = false;
            grid.MasterTemplate.AutoGenerateColumns = false;
            grid.MasterTemplate.EnableGrouping = false;
            grid.MasterTemplate.ShowRowHeaderColumn = false;
            grid.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            foreach (string column in columns.Length > 0 ? columns : new[] { "IsDifferent?" })
            {
                string fieldName = column.TrimEnd('*', '?');
                GridViewDataColumn dataColumn = column.EndsWith("*") ? new GridViewComboBoxColumn() : column.EndsWith("?") ? (GridViewDataColumn)new GridViewCheckBoxColumn { ReadOnly = true } : new GridViewTextBoxColumn();
                dataColumn.Name = fieldName;
                dataColumn.FieldName = fieldName;
                dataColumn.HeaderText = columns.Length > 0 ? fieldName.ToUpper() : string.Empty;
                grid.MasterTemplate.Columns.Add(dataColumn);
            }
            return grid;
        }

        private static void WireGrid(CxGridView grid, GridViewCellCancelEventHandler cellBeginEdit, GridViewCellEventHandler cellEditorInitialized, CellFormattingEventHandler cellFormatting, GridViewCellValueEventHandler cellValuePushed, ColumnWidthChangedEventHandler columnWidthChanged, ContextMenuOpeningEventHandler contextMenuOpening, EventHandler selectionChanged, Telerik.WinControls.ToolTipTextNeededEventHandler toolTipTextNeeded, EventHandler<Telerik.WinControls.RadPropertyChangedEventArgs> columnVisibilityChanged, EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs> actionsNeeded)
        {
            grid.CellBeginEdit += cellBeginEdit;
            grid.CellEditorInitialized += cellEditorInitialized;
            grid.CellFormatting += cellFormatting;
            grid.CellValuePushed += cellValuePushed;
            grid.ColumnWidthChanged += columnWidthChanged;
            grid.ContextMenuOpening += contextMenuOpening;
            grid.SelectionChanged += selectionChanged;
            grid.ToolTipTextNeeded += toolTipTextNeeded;
            grid.ColumnVisibilityChanged += columnVisibilityChanged;
            grid.Actions_Needed += actionsNeeded;
        }

        private static void WireTasksGrid(CxGridView grid, EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs> actionsNeeded, GridViewCellValueEventHandler cellValueNeeded, EventHandler selectionChanged)
        {
            grid.ReadOnly = true;
            grid.Actions_Needed += actionsNeeded;
            grid.CellValueNeeded += cellValueNeeded;
            grid.SelectionChanged += selectionChanged;
        }

        #endregion
    }
}
