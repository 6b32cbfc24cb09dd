namespace Almevan.Shared.Xml.UI
{
    partial class ReportFieldControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
                    ClearReportFieldBindings();
                    grdReportFields.AddClick -= grdReportFields_AddClick;
                    grdReportFields.CheckAll_Clicked -= grdReportFields_CheckAll_Clicked;
                    grdReportFields.DeleteClick -= grdReportFields_DeleteClick;
                    grdReportFields.DeleteAll_Clicked -= grdReportFields_DeleteAll_Clicked;
                    grdReportFields.EditorRequired -= grdReportFields_EditorRequired;
                    grdReportFields.CellEditorInitialized -= grdReportFields_CellEditorInitialized;
                    grdReportFields.DragEnter -= grdReportFields_DragEnter;
                    grdReportFields.DragDrop -= grdReportFields_DragDrop;
                    if (_reportField != null)
                    {
                        _reportField.Entries_Changed -= ReportField_Entries_Changed;
                    }
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }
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
            Almevan.Shared.UI.CustomCheckBoxColumn enabledColumn = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn xpathColumn = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn deleteColumn = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdReportFields = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportFields.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            //
            // grdReportFields
            //
            this.grdReportFields.AccessibleName = "grdReportFields";
            this.grdReportFields.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdReportFields.AllowDrop = true;
            this.grdReportFields.AllowUserToAddRows = true;
            this.grdReportFields.AllowUserToDeleteRows = true;
            this.grdReportFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReportFields.EnableGestures = false;
            this.grdReportFields.Location = new System.Drawing.Point(0, 0);
            // 
            // grdReportFields.MasterTemplate
            // 
            this.grdReportFields.MasterTemplate.AllowAddNewRow = false;
            this.grdReportFields.MasterTemplate.AllowCellContextMenu = false;
            this.grdReportFields.MasterTemplate.AllowColumnChooser = false;
            this.grdReportFields.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdReportFields.MasterTemplate.AllowColumnReorder = false;
            this.grdReportFields.MasterTemplate.AllowDeleteRow = false;
            this.grdReportFields.MasterTemplate.AllowDragToGroup = false;
            this.grdReportFields.MasterTemplate.AutoGenerateColumns = false;
            this.grdReportFields.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            enabledColumn.AllowResize = false;
            enabledColumn.AllowSort = false;
            enabledColumn.FieldName = "Enabled";
            enabledColumn.HeaderText = "";
            enabledColumn.MinWidth = 45;
            enabledColumn.Name = "Enabled";
            enabledColumn.Width = 45;
            xpathColumn.FieldName = "XPath";
            xpathColumn.HeaderText = "X-PATH";
            xpathColumn.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            xpathColumn.Name = "XPath";
            xpathColumn.Width = 587;
            deleteColumn.AllowResize = false;
            deleteColumn.AllowSort = false;
            deleteColumn.HeaderText = "";
            deleteColumn.MinWidth = 30;
            deleteColumn.Name = "Delete";
            deleteColumn.Width = 30;
            this.grdReportFields.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
                enabledColumn,
                xpathColumn,
                deleteColumn});
            this.grdReportFields.MasterTemplate.EnableGrouping = false;
            this.grdReportFields.MasterTemplate.EnableSorting = false;
            this.grdReportFields.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdReportFields.Name = "grdReportFields";
            this.grdReportFields.Size = new System.Drawing.Size(661, 166);
            this.grdReportFields.TabIndex = 0;
            this.grdReportFields.Text = "cxGridView1";
            this.grdReportFields.ThemeName = "AlmevanTheme";
            this.grdReportFields.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdReportFields_DeleteAll_Clicked);
            this.grdReportFields.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdReportFields_DeleteClick);
            this.grdReportFields.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdReportFields_CheckAll_Clicked);
            this.grdReportFields.AddClick += new System.EventHandler<System.EventArgs>(this.grdReportFields_AddClick);
            this.grdReportFields.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdReportFields_DragEnter);
            this.grdReportFields.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdReportFields_DragDrop);
            //
            // ReportFieldControl
            //
            this.AccessibleName = "DataDistributionFieldControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdReportFields);
            this.Name = "ReportFieldControl";
            this.Size = new System.Drawing.Size(661, 166);
            ((System.ComponentModel.ISupportInitialize)(this.grdReportFields.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdReportFields)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
        private Almevan.Shared.UI.CxGridView grdReportFields;
    }
}
