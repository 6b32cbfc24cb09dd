namespace Almevan.Shared.HL7.UI
{
    partial class LogDataElementControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				try
				{
                    Almevan.Shared.UI.Util.ProgressUtil.Cancel_Clicked -= new System.EventHandler<System.EventArgs>(this.ProgressUtil_Cancel_Clicked);

					this.tabLogDataElement.SelectedIndexChanged -= new System.EventHandler(this.tabLogDataElement_SelectedIndexChanged);
				
					this.grdDataElement.CellEditorInitialized -= new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataElement_CellEditorInitialized);
					this.grdDataElement.RowsChanged -= new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.grdDataElement_RowsChanged);
					this.grdDataElement.CellValueChanged -= new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataElement_CellValueChanged);
					this.grdDataElement.RowAdded -= new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdDataElement_RowAdded);
					this.grdDataElement.RowSelectionChanged -= new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataElement_RowSelectionChanged);
					this.grdDataElement.CheckAll_Clicked -= new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataElement_CheckAll_Clicked);
					this.grdDataElement.DeleteAll_Clicked -= new System.EventHandler<System.EventArgs>(this.grdDataElement_DeleteAll_Clicked);
					this.grdDataElement.DeleteClick -= new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataElement_DeleteClick);
					this.grdDataElement.CustomSorting -= new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdDataElement_CustomSorting);
					this.grdDataElement.AddClick -= new System.EventHandler<System.EventArgs>(this.grdDataElement_AddClick);
					this.grdDataElement.DragEnter -= new System.Windows.Forms.DragEventHandler(this.grdDataElement_DragEnter);
					this.grdDataElement.DragDrop -= new System.Windows.Forms.DragEventHandler(this.grdDataElement_DragDrop);
					this.grdDataElement.Actions_Needed -= new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataElement_Actions_Needed);
					this.grdDataElement.ToolTipTextNeeded -= new Telerik.WinControls.ToolTipTextNeededEventHandler(this.grdDataElement_ToolTipTextNeeded);

					this.grdDataTypeElement.CellEditorInitialized -= new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataTypeElement_CellEditorInitialized);
					this.grdDataTypeElement.RowsChanged -= new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.grdDataTypeElement_RowsChanged);
					this.grdDataTypeElement.CellValueChanged -= new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataTypeElement_CellValueChanged);
					this.grdDataTypeElement.RowAdded -= new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdDataTypeElement_RowAdded);
					this.grdDataTypeElement.RowSelectionChanged -= new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataTypeElement_RowSelectionChanged);
					this.grdDataTypeElement.DeleteAll_Clicked -= new System.EventHandler<System.EventArgs>(this.grdDataTypeElement_DeleteAll_Clicked);
					this.grdDataTypeElement.DeleteClick -= new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataTypeElement_DeleteClick);
					this.grdDataTypeElement.CustomSorting -= new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdDataTypeElement_CustomSorting);
					this.grdDataTypeElement.DragEnter -= new System.Windows.Forms.DragEventHandler(this.grdDataTypeElement_DragEnter);
					this.grdDataTypeElement.DragDrop -= new System.Windows.Forms.DragEventHandler(this.grdDataTypeElement_DragDrop);
					this.grdDataTypeElement.Actions_Needed -= new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataTypeElement_Actions_Needed);

					this.btnPreview.Click -= new System.EventHandler(this.btnPreview_Click);

					this.btnDeIdentify.Click -= new System.EventHandler(this.btnDeIdentify_Click);

					this.lblReferenceProfileNeeded.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblReferenceProfileNeeded_LinkClicked);
					
					if (_deIdentificationSettings != null)
					{
						_deIdentificationSettings.DeIdentificationField_Changed -= new System.EventHandler<System.EventArgs>(this.LogDataElementModel_DeIdentificationField_Changed);
						_deIdentificationSettings.DeIdentificationDataType_Changed -= new System.EventHandler<System.EventArgs>(this.LogDataElementModel_DeIdentificationDataType_Changed);
					}
					
					if (this._presenter != null)
					{
						this._presenter.UnregisterView();
					}
					
					foreach (var item in Almevan.Shared.Util.CollectionUtil.GetListFromEnumerator<System.Windows.Forms.Control>(this.sptDataElement.Panel2.Controls.GetEnumerator()))
					{
						item.Dispose();
					}

					this.sptDataElement.Panel2.Controls.Clear();

				}
				catch 
				{
				}

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn2 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn6 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.tabLogDataElement = new Almevan.Shared.UI.TabControl();
            this.tabDataElement = new Almevan.Shared.UI.TabPage();
            this.grdDataElement = new Almevan.Shared.UI.CxGridView();
            this.tabDataTypeElement = new Almevan.Shared.UI.TabPage();
            this.lblReferenceProfileNeeded = new Almevan.Shared.UI.LinkLabel();
            this.grdDataTypeElement = new Almevan.Shared.UI.CxGridView();
            this.btnPreview = new Almevan.Shared.UI.Button();
            this.btnDeIdentify = new Almevan.Shared.UI.Button();
            this.sptDataElement = new System.Windows.Forms.SplitContainer();
            this.tabLogDataElement.SuspendLayout();
            this.tabDataElement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataElement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataElement.MasterTemplate)).BeginInit();
            this.tabDataTypeElement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypeElement)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypeElement.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sptDataElement)).BeginInit();
            this.sptDataElement.Panel1.SuspendLayout();
            this.sptDataElement.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabLogDataElement
            // 
            this.tabLogDataElement.AccessibleName = "tabLogDataElement";
            this.tabLogDataElement.Controls.Add(this.tabDataElement);
            this.tabLogDataElement.Controls.Add(this.tabDataTypeElement);
            this.tabLogDataElement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLogDataElement.Location = new System.Drawing.Point(0, 0);
            this.tabLogDataElement.Margin = new System.Windows.Forms.Padding(0);
            this.tabLogDataElement.Name = "tabLogDataElement";
            this.tabLogDataElement.SelectedIndex = 0;
            this.tabLogDataElement.SelectedTab = this.tabDataElement;
            this.tabLogDataElement.Size = new System.Drawing.Size(544, 169);
            this.tabLogDataElement.TabIndex = 1;
            this.tabLogDataElement.Text = "tabControl1";
            this.tabLogDataElement.SelectedIndexChanged += new System.EventHandler(this.tabLogDataElement_SelectedIndexChanged);
            // 
            // tabDataElement
            // 
            this.tabDataElement.AccessibleName = "tabFields";
            this.tabDataElement.BackColor = System.Drawing.Color.White;
            this.tabDataElement.Controls.Add(this.grdDataElement);
            this.tabDataElement.Displayed = true;
            this.tabDataElement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDataElement.ImageIndex = -1;
            this.tabDataElement.IsHighlighted = false;
            this.tabDataElement.Location = new System.Drawing.Point(4, 30);
            this.tabDataElement.Name = "tabDataElement";
            this.tabDataElement.Size = new System.Drawing.Size(536, 134);
            this.tabDataElement.TabIndex = 0;
            this.tabDataElement.Text = "Fields";
            // 
            // grdDataElement
            // 
            this.grdDataElement.AccessibleName = "grdDataElement";
            this.grdDataElement.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this.grdDataElement.AllowBoundModeRowReorder = true;
            this.grdDataElement.AllowDrop = true;
            this.grdDataElement.AllowUserToAddRows = true;
            this.grdDataElement.AllowUserToDeleteRows = true;
            this.grdDataElement.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.grdDataElement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataElement.EnableCustomSorting = true;
            this.grdDataElement.Location = new System.Drawing.Point(0, 0);
            // 
            // grdDataElement
            // 
            this.grdDataElement.MasterTemplate.AllowAddNewRow = false;
            this.grdDataElement.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataElement.MasterTemplate.AllowColumnChooser = false;
            this.grdDataElement.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataElement.MasterTemplate.AllowColumnReorder = false;
            this.grdDataElement.MasterTemplate.AllowRowResize = false;
            this.grdDataElement.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataElement.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Enabled";
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.MinWidth = 45;
            customCheckBoxColumn1.Name = "Enabled";
            customCheckBoxColumn1.Width = 45;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 88;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.VisibleInColumnChooser = false;
            gridViewTextBoxColumn1.Width = 95;
            gridViewComboBoxColumn1.AllowHide = false;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn1.FieldName = "Segment";
            gridViewComboBoxColumn1.HeaderText = "SEGMENT";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 75;
            gridViewComboBoxColumn1.Name = "Segment";
            gridViewComboBoxColumn1.VisibleInColumnChooser = false;
            gridViewComboBoxColumn1.Width = 75;
            gridViewComboBoxColumn2.AllowHide = false;
            gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn2.HeaderText = "FIELD";
            gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MinWidth = 45;
            gridViewComboBoxColumn2.Name = "Field";
            gridViewComboBoxColumn2.VisibleInColumnChooser = false;
            gridViewComboBoxColumn2.Width = 49;
            gridViewComboBoxColumn3.AllowHide = false;
            gridViewComboBoxColumn3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn3.HeaderText = "COMPONENT";
            gridViewComboBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn3.MinWidth = 85;
            gridViewComboBoxColumn3.Name = "Component";
            gridViewComboBoxColumn3.VisibleInColumnChooser = false;
            gridViewComboBoxColumn3.Width = 92;
            gridViewComboBoxColumn4.AllowHide = false;
            gridViewComboBoxColumn4.HeaderText = "SUB-COMPONENT";
            gridViewComboBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn4.MinWidth = 105;
            gridViewComboBoxColumn4.Name = "SubComponent";
            gridViewComboBoxColumn4.VisibleInColumnChooser = false;
            gridViewComboBoxColumn4.Width = 113;
            gridViewCheckBoxColumn1.AllowHide = false;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.FieldName = "IsId";
            gridViewCheckBoxColumn1.HeaderText = "ID";
            gridViewCheckBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn1.MinWidth = 43;
            gridViewCheckBoxColumn1.Name = "IsId";
            gridViewCheckBoxColumn1.VisibleInColumnChooser = false;
            gridViewCheckBoxColumn1.Width = 43;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdDataElement.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewComboBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewComboBoxColumn4,
            gridViewCheckBoxColumn1,
            customDeleteColumn1});
            this.grdDataElement.MasterTemplate.EnableCustomSorting = true;
            this.grdDataElement.MasterTemplate.EnableFiltering = true;
            this.grdDataElement.MasterTemplate.ShowFilteringRow = false;
            this.grdDataElement.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataElement.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataElement.Name = "grdDataElement";
            this.grdDataElement.RootElement.AccessibleDescription = null;
            this.grdDataElement.RootElement.AccessibleName = null;
            // 
            // grdDataElement
            // 
            this.grdDataElement.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 240, 150);
            this.grdDataElement.RootElement.MinSize = new System.Drawing.Size(0, 0);
            this.grdDataElement.ShowHeaderCellButtons = true;
            this.grdDataElement.Size = new System.Drawing.Size(536, 134);
            this.grdDataElement.TabIndex = 0;
            this.grdDataElement.Text = "cxGridView1";
            this.grdDataElement.ThemeName = "AlmevanTheme";
            this.grdDataElement.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataElement_DeleteClick);
            this.grdDataElement.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdDataElement_RowAdded);
            this.grdDataElement.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataElement_RowSelectionChanged);
            this.grdDataElement.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataElement_Actions_Needed);
            this.grdDataElement.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataElement_DeleteAll_Clicked);
            this.grdDataElement.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataElement_CheckAll_Clicked);
            this.grdDataElement.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataElement_CellEditorInitialized);
            this.grdDataElement.RowsChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.grdDataElement_RowsChanged);
            this.grdDataElement.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataElement_CellValueChanged);
            this.grdDataElement.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdDataElement_CustomSorting);
            this.grdDataElement.AddClick += new System.EventHandler<System.EventArgs>(this.grdDataElement_AddClick);
            this.grdDataElement.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataElement_DragDrop);
            this.grdDataElement.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataElement_DragEnter);
            this.grdDataElement.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(this.grdDataElement_ToolTipTextNeeded);
            // 
            // tabDataTypeElement
            // 
            this.tabDataTypeElement.AccessibleName = "tabDataTypeElement";
            this.tabDataTypeElement.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.tabDataTypeElement.BackColor = System.Drawing.Color.White;
            this.tabDataTypeElement.Controls.Add(this.lblReferenceProfileNeeded);
            this.tabDataTypeElement.Controls.Add(this.grdDataTypeElement);
            this.tabDataTypeElement.Displayed = true;
            this.tabDataTypeElement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDataTypeElement.ImageIndex = -1;
            this.tabDataTypeElement.IsHighlighted = false;
            this.tabDataTypeElement.Location = new System.Drawing.Point(4, 30);
            this.tabDataTypeElement.Name = "tabDataTypeElement";
            this.tabDataTypeElement.Size = new System.Drawing.Size(536, 134);
            this.tabDataTypeElement.TabIndex = 1;
            this.tabDataTypeElement.Text = "Data Types";
            // 
            // lblReferenceProfileNeeded
            // 
            this.lblReferenceProfileNeeded.AccessibleName = "lblReferenceProfileNeeded";
            this.lblReferenceProfileNeeded.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.lblReferenceProfileNeeded.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.lblReferenceProfileNeeded.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblReferenceProfileNeeded.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic);
            this.lblReferenceProfileNeeded.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblReferenceProfileNeeded.LinkArea = new System.Windows.Forms.LinkArea(0, 26);
            this.lblReferenceProfileNeeded.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblReferenceProfileNeeded.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.lblReferenceProfileNeeded.Location = new System.Drawing.Point(0, 0);
            this.lblReferenceProfileNeeded.Name = "lblReferenceProfileNeeded";
            this.lblReferenceProfileNeeded.Padding = new System.Windows.Forms.Padding(3, 8, 0, 0);
            this.lblReferenceProfileNeeded.Size = new System.Drawing.Size(536, 134);
            this.lblReferenceProfileNeeded.TabIndex = 2;
            this.lblReferenceProfileNeeded.TabStop = true;
            this.lblReferenceProfileNeeded.Text = "Select a Reference Profile to enable Data Type rules.";
            this.lblReferenceProfileNeeded.UseCompatibleTextRendering = true;
            this.lblReferenceProfileNeeded.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.lblReferenceProfileNeeded.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblReferenceProfileNeeded_LinkClicked);
            // 
            // grdDataTypeElement
            // 
            this.grdDataTypeElement.AccessibleName = "grdDataTypeElement";
            this.grdDataTypeElement.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
            this.grdDataTypeElement.AddRowOnAddClick = true;
            this.grdDataTypeElement.AllowBoundModeRowReorder = true;
            this.grdDataTypeElement.AllowUserToAddRows = true;
            this.grdDataTypeElement.AllowUserToDeleteRows = true;
            this.grdDataTypeElement.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.grdDataTypeElement.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdDataTypeElement.EnableCustomSorting = true;
            this.grdDataTypeElement.Location = new System.Drawing.Point(0, 0);
            // 
            // grdDataTypeElement
            // 
            this.grdDataTypeElement.MasterTemplate.AllowAddNewRow = false;
            this.grdDataTypeElement.MasterTemplate.AllowCellContextMenu = false;
            this.grdDataTypeElement.MasterTemplate.AllowColumnChooser = false;
            this.grdDataTypeElement.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdDataTypeElement.MasterTemplate.AllowColumnReorder = false;
            this.grdDataTypeElement.MasterTemplate.AllowRowResize = false;
            this.grdDataTypeElement.MasterTemplate.AutoGenerateColumns = false;
            this.grdDataTypeElement.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn2.AllowResize = false;
            customCheckBoxColumn2.AllowSort = false;
            customCheckBoxColumn2.FieldName = "Enabled";
            customCheckBoxColumn2.HeaderText = "";
            customCheckBoxColumn2.MinWidth = 45;
            customCheckBoxColumn2.Name = "Enabled";
            customCheckBoxColumn2.Width = 45;
            gridViewComboBoxColumn5.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn5.FieldName = "DataType";
            gridViewComboBoxColumn5.HeaderText = "DATA TYPE";
            gridViewComboBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn5.MinWidth = 90;
            gridViewComboBoxColumn5.Name = "DataType";
            gridViewComboBoxColumn5.Width = 90;
            gridViewComboBoxColumn6.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn6.HeaderText = "COMPONENT";
            gridViewComboBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn6.MinWidth = 100;
            gridViewComboBoxColumn6.Name = "Component";
            gridViewComboBoxColumn6.Width = 373;
            customDeleteColumn2.AllowResize = false;
            customDeleteColumn2.AllowSort = false;
            customDeleteColumn2.HeaderText = "";
            customDeleteColumn2.MinWidth = 30;
            customDeleteColumn2.Name = "Delete";
            customDeleteColumn2.Width = 30;
            this.grdDataTypeElement.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            customCheckBoxColumn2,
            gridViewComboBoxColumn5,
            gridViewComboBoxColumn6,
            customDeleteColumn2});
            this.grdDataTypeElement.MasterTemplate.EnableCustomSorting = true;
            this.grdDataTypeElement.MasterTemplate.EnableFiltering = true;
            this.grdDataTypeElement.MasterTemplate.ShowFilteringRow = false;
            this.grdDataTypeElement.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdDataTypeElement.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdDataTypeElement.Name = "grdDataTypeElement";
            this.grdDataTypeElement.RootElement.AccessibleDescription = null;
            this.grdDataTypeElement.RootElement.AccessibleName = null;
            this.grdDataTypeElement.RootElement.Alignment = System.Drawing.ContentAlignment.TopLeft;
            this.grdDataTypeElement.RootElement.AngleTransform = 0F;
            this.grdDataTypeElement.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 240, 150);
            this.grdDataTypeElement.RootElement.FlipText = false;
            this.grdDataTypeElement.RootElement.Margin = new System.Windows.Forms.Padding(0);
            this.grdDataTypeElement.RootElement.Text = null;
            this.grdDataTypeElement.RootElement.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.grdDataTypeElement.ShowHeaderCellButtons = true;
            // 
            // grdDataTypeElement
            // 
            this.grdDataTypeElement.Size = new System.Drawing.Size(536, 134);
            this.grdDataTypeElement.TabIndex = 1;
            this.grdDataTypeElement.Text = "cxGridView1";
            this.grdDataTypeElement.ThemeName = "AlmevanTheme";
            this.grdDataTypeElement.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdDataTypeElement_DeleteClick);
            this.grdDataTypeElement.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(this.grdDataTypeElement_RowAdded);
            this.grdDataTypeElement.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdDataTypeElement_RowSelectionChanged);
            this.grdDataTypeElement.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdDataTypeElement_Actions_Needed);
            this.grdDataTypeElement.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdDataTypeElement_DeleteAll_Clicked);
            this.grdDataTypeElement.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdDataTypeElement_CheckAll_Clicked);
            this.grdDataTypeElement.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataTypeElement_CellEditorInitialized);
            this.grdDataTypeElement.RowsChanged += new Telerik.WinControls.UI.GridViewCollectionChangedEventHandler(this.grdDataTypeElement_RowsChanged);
            this.grdDataTypeElement.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdDataTypeElement_CellValueChanged);
            this.grdDataTypeElement.CustomSorting += new Telerik.WinControls.UI.GridViewCustomSortingEventHandler(this.grdDataTypeElement_CustomSorting);
            this.grdDataTypeElement.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdDataTypeElement_DragDrop);
            this.grdDataTypeElement.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdDataTypeElement_DragEnter);
            // 
            // btnPreview
            // 
            this.btnPreview.AccessibleName = "btnPreview";
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPreview.BackColor = System.Drawing.Color.White;
            this.btnPreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPreview.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnPreview.FlatAppearance.BorderSize = 0;
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreview.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnPreview.ForeColor = System.Drawing.Color.White;
            this.btnPreview.Location = new System.Drawing.Point(358, 481);
            this.btnPreview.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(97, 24);
            this.btnPreview.TabIndex = 3;
            this.btnPreview.Text = "View Example";
            this.btnPreview.UseVisualStyleBackColor = true;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnDeIdentify
            // 
            this.btnDeIdentify.AccessibleName = "btnDeIdentify";
            this.btnDeIdentify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeIdentify.BackColor = System.Drawing.Color.White;
            this.btnDeIdentify.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDeIdentify.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnDeIdentify.FlatAppearance.BorderSize = 0;
            this.btnDeIdentify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeIdentify.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnDeIdentify.ForeColor = System.Drawing.Color.White;
            this.btnDeIdentify.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeIdentify.Location = new System.Drawing.Point(461, 481);
            this.btnDeIdentify.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnDeIdentify.Name = "btnDeIdentify";
            this.btnDeIdentify.Size = new System.Drawing.Size(79, 24);
            this.btnDeIdentify.TabIndex = 4;
            this.btnDeIdentify.Text = "De-identify";
            this.btnDeIdentify.UseVisualStyleBackColor = true;
            this.btnDeIdentify.Click += new System.EventHandler(this.btnDeIdentify_Click);
            // 
            // sptDataElement
            // 
            this.sptDataElement.AccessibleName = "sptDataElement";
            this.sptDataElement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sptDataElement.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.sptDataElement.Location = new System.Drawing.Point(0, 0);
            this.sptDataElement.Margin = new System.Windows.Forms.Padding(0);
            this.sptDataElement.Name = "sptDataElement";
            this.sptDataElement.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptDataElement.Panel1
            // 
            this.sptDataElement.Panel1.Controls.Add(this.tabLogDataElement);
            this.sptDataElement.Panel2MinSize = 0;
            this.sptDataElement.Size = new System.Drawing.Size(544, 473);
            this.sptDataElement.SplitterDistance = 169;
            this.sptDataElement.TabIndex = 5;
            // 
            // LogDataElementControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptDataElement);
            this.Controls.Add(this.btnDeIdentify);
            this.Controls.Add(this.btnPreview);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LogDataElementControl";
            this.Size = new System.Drawing.Size(544, 509);
            this.tabLogDataElement.ResumeLayout(false);
            this.tabDataElement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataElement.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataElement)).EndInit();
            this.tabDataTypeElement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypeElement.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDataTypeElement)).EndInit();
            this.sptDataElement.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sptDataElement)).EndInit();
            this.sptDataElement.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Almevan.Shared.UI.TabControl tabLogDataElement;
        private Almevan.Shared.UI.TabPage tabDataElement;
        private Almevan.Shared.UI.TabPage tabDataTypeElement;
        private Almevan.Shared.UI.Button btnPreview;
        private Almevan.Shared.UI.Button btnDeIdentify;
        private Almevan.Shared.UI.CxGridView grdDataTypeElement;
        private Almevan.Shared.UI.CxGridView grdDataElement;
        private System.Windows.Forms.SplitContainer sptDataElement;
        private Almevan.Shared.UI.LinkLabel lblReferenceProfileNeeded;
    }
}
