namespace Almevan.Conformance.Shared
{
    partial class ElementChildrenControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn3 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn5 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.tabChildren = new Almevan.Shared.UI.TabControl();
            this.tabChildrenPage = new Almevan.Shared.UI.TabPage();
            this.grdChildren = new Almevan.Shared.UI.CxGridView();
            this.tabChildren.SuspendLayout();
            this.tabChildrenPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildren)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildren.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // tabChildren
            // 
            this.tabChildren.AccessibleName = "tabChildren";
            this.tabChildren.Controls.Add(this.tabChildrenPage);
            this.tabChildren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabChildren.Location = new System.Drawing.Point(0, 0);
            this.tabChildren.Margin = new System.Windows.Forms.Padding(0);
            this.tabChildren.Name = "tabChildren";
            this.tabChildren.SelectedIndex = 0;
            this.tabChildren.SelectedTab = this.tabChildrenPage;
            this.tabChildren.Size = new System.Drawing.Size(657, 321);
            this.tabChildren.TabIndex = 1;
            this.tabChildren.Text = "tabControl1";
            // 
            // tabChildrenPage
            // 
            this.tabChildrenPage.AccessibleName = "tabChildrenPage";
            this.tabChildrenPage.BackColor = System.Drawing.Color.White;
            this.tabChildrenPage.Controls.Add(this.grdChildren);
            this.tabChildrenPage.Displayed = true;
            this.tabChildrenPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabChildrenPage.ImageIndex = -1;
            this.tabChildrenPage.IsHighlighted = false;
            this.tabChildrenPage.Location = new System.Drawing.Point(4, 30);
            this.tabChildrenPage.Name = "tabChildrenPage";
            this.tabChildrenPage.Size = new System.Drawing.Size(649, 287);
            this.tabChildrenPage.TabIndex = 0;
            this.tabChildrenPage.Text = "Element";
            // 
            // grdChildren
            // 
            this.grdChildren.AccessibleName = "grdChildren";
            this.grdChildren.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdChildren.AllowUserToAddRows = true;
            this.grdChildren.AllowUserToDeleteRows = true;
            this.grdChildren.AllowUserToImportRows = true;
            this.grdChildren.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdChildren.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdChildren.MasterTemplate.AllowAddNewRow = false;
            this.grdChildren.MasterTemplate.AllowCellContextMenu = false;
            this.grdChildren.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdChildren.MasterTemplate.AllowColumnReorder = false;
            this.grdChildren.MasterTemplate.AllowDeleteRow = false;
            this.grdChildren.MasterTemplate.AllowRowResize = false;
            this.grdChildren.MasterTemplate.AutoGenerateColumns = false;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn1.HeaderText = "SEQ";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 50;
            gridViewComboBoxColumn1.Name = "Sequence";
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.HeaderText = "IGNORE";
            gridViewCheckBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewCheckBoxColumn1.MinWidth = 70;
            gridViewCheckBoxColumn1.Name = "Ignore";
            gridViewCheckBoxColumn1.Width = 70;
            gridViewTextBoxColumn1.AllowResize = false;
            gridViewTextBoxColumn1.HeaderText = "LENGTH";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 70;
            gridViewTextBoxColumn1.Name = "Length";
            gridViewTextBoxColumn1.Width = 70;
            gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn2.HeaderText = "DT";
            gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MinWidth = 50;
            gridViewComboBoxColumn2.Name = "DataType";
            gridViewComboBoxColumn3.AllowResize = false;
            gridViewComboBoxColumn3.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn3.HeaderText = "OPT";
            gridViewComboBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn3.MinWidth = 50;
            gridViewComboBoxColumn3.Name = "Usage";
            gridViewComboBoxColumn4.AllowResize = false;
            gridViewComboBoxColumn4.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn4.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            gridViewComboBoxColumn4.HeaderText = "RPT / #";
            gridViewComboBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn4.MinWidth = 65;
            gridViewComboBoxColumn4.Name = "Max";
            gridViewComboBoxColumn4.Width = 65;
            gridViewTextBoxColumn2.AllowResize = false;
            gridViewTextBoxColumn2.FieldName = "IsGroup";
            gridViewTextBoxColumn2.HeaderText = "GROUP";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 70;
            gridViewTextBoxColumn2.Name = "IsGroup";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 70;
            gridViewComboBoxColumn5.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn5.HeaderText = "TBL #";
            gridViewComboBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn5.MinWidth = 65;
            gridViewComboBoxColumn5.Name = "Table";
            gridViewComboBoxColumn5.Width = 65;
            gridViewTextBoxColumn3.FieldName = "SegmentId";
            gridViewTextBoxColumn3.HeaderText = "ID";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.MinWidth = 40;
            gridViewTextBoxColumn3.Name = "SegmentId";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.Width = 40;
            gridViewTextBoxColumn4.FieldName = "Name";
            gridViewTextBoxColumn4.HeaderText = "NAME";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.MinWidth = 65;
            gridViewTextBoxColumn4.Name = "Name";
            gridViewTextBoxColumn4.Width = 98;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdChildren.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewComboBoxColumn1,
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewComboBoxColumn4,
            gridViewTextBoxColumn2,
            gridViewComboBoxColumn5,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            customDeleteColumn1});
            this.grdChildren.MasterTemplate.EnableFiltering = true;
            this.grdChildren.MasterTemplate.MultiSelect = true;
            this.grdChildren.MasterTemplate.ShowFilteringRow = false;
            this.grdChildren.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdChildren.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdChildren.Name = "grdChildren";
            this.grdChildren.ShowHeaderCellButtons = true;
            this.grdChildren.Size = new System.Drawing.Size(649, 287);
            this.grdChildren.TabIndex = 1;
            this.grdChildren.Text = "cxGridView1";
            this.grdChildren.ThemeName = "AlmevanTheme";
            this.grdChildren.AddClick += new System.EventHandler<System.EventArgs>(this.grdChildren_AddClick);
            this.grdChildren.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdChildren_DeleteClick);
            this.grdChildren.ImportClick += new System.EventHandler<System.EventArgs>(this.grdChildren_ImportClick);
            this.grdChildren.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdChildren_DeleteAll_Clicked);
            this.grdChildren.CellBeginEdit += new Telerik.WinControls.UI.GridViewCellCancelEventHandler(this.grdChildren_CellBeginEdit);
            this.grdChildren.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdChildren_CellEditorInitialized);
            this.grdChildren.CellValidating += new Telerik.WinControls.UI.CellValidatingEventHandler(this.grdChildren_CellValidating);
            this.grdChildren.CellMouseMove += new Telerik.WinControls.UI.CellMouseMoveEventHandler(this.grdChildren_CellMouseMove);
            this.grdChildren.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdChildren_CellValueChanged);
            // 
            // ElementChildrenControl
            // 
            this.AccessibleName = "ElementChildrenControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabChildren);
            this.Name = "ElementChildrenControl";
            this.Size = new System.Drawing.Size(657, 321);
            this.tabChildren.ResumeLayout(false);
            this.tabChildrenPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdChildren.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildren)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Almevan.Shared.UI.TabControl tabChildren;
        private Almevan.Shared.UI.TabPage tabChildrenPage;
        private Almevan.Shared.UI.CxGridView grdChildren;
    }
}
