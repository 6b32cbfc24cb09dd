namespace Almevan.Shared.UI
{
    partial class ExtraContentImportExcelControl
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
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn2 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.dlgOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.grdColumnMapping = new Almevan.Shared.UI.CxGridView();
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            ((System.ComponentModel.ISupportInitialize)(this.grdColumnMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdColumnMapping.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFile
            // 
            this.lblFile.AccessibleName = "lblFile";
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(-3, 10);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(26, 13);
            this.lblFile.TabIndex = 0;
            this.lblFile.Text = "File:";
            // 
            // txtFile
            // 
            this.txtFile.AccessibleName = "txtFile";
            this.txtFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFile.Location = new System.Drawing.Point(29, 7);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(354, 20);
            this.txtFile.TabIndex = 1;
            this.txtFile.TextChanged += new System.EventHandler(this.txtFile_TextChanged);
            // 
            // grdColumnMapping
            // 
            this.grdColumnMapping.AccessibleName = "grdColumnMapping";
            this.grdColumnMapping.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdColumnMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdColumnMapping.DrawBorders = true;
            this.grdColumnMapping.Location = new System.Drawing.Point(0, 40);
            // 
            // 
            // 
            this.grdColumnMapping.MasterTemplate.AllowAddNewRow = false;
            this.grdColumnMapping.MasterTemplate.AllowCellContextMenu = false;
            this.grdColumnMapping.MasterTemplate.AllowColumnChooser = false;
            this.grdColumnMapping.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdColumnMapping.MasterTemplate.AllowColumnReorder = false;
            this.grdColumnMapping.MasterTemplate.AllowDeleteRow = false;
            this.grdColumnMapping.MasterTemplate.AllowDragToGroup = false;
            this.grdColumnMapping.MasterTemplate.AllowRowResize = false;
            this.grdColumnMapping.MasterTemplate.AutoGenerateColumns = false;
            this.grdColumnMapping.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.FieldName = "ColumnDisplayName";
            gridViewTextBoxColumn1.HeaderText = "ATTRIBUTE";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 80;
            gridViewTextBoxColumn1.Name = "ColumnDisplayName";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.RowSpan = 0;
            gridViewTextBoxColumn1.Width = 80;
            gridViewComboBoxColumn1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn1.FieldName = "Worksheet";
            gridViewComboBoxColumn1.HeaderText = "WORKSHEET";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 86;
            gridViewComboBoxColumn1.Name = "Worksheet";
            gridViewComboBoxColumn1.Width = 100;
            gridViewComboBoxColumn2.AllowResize = false;
            gridViewComboBoxColumn2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            gridViewComboBoxColumn2.HeaderText = "COLUMN";
            gridViewComboBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MaxWidth = 67;
            gridViewComboBoxColumn2.MinWidth = 67;
            gridViewComboBoxColumn2.Name = "ColumnIndex";
            gridViewComboBoxColumn2.RowSpan = 0;
            gridViewComboBoxColumn2.Width = 67;
            gridViewTextBoxColumn2.AllowResize = false;
            gridViewTextBoxColumn2.FieldName = "StartRowIndexDisplayValue";
            gridViewTextBoxColumn2.HeaderText = "FIRST ROW";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MaxWidth = 85;
            gridViewTextBoxColumn2.MinWidth = 85;
            gridViewTextBoxColumn2.Name = "StartRowIndexDisplayValue";
            gridViewTextBoxColumn2.RowSpan = 0;
            gridViewTextBoxColumn2.Width = 85;
            gridViewTextBoxColumn3.AllowResize = false;
            gridViewTextBoxColumn3.FieldName = "EndRowIndexDisplayValue";
            gridViewTextBoxColumn3.HeaderText = "LAST ROW";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.MaxWidth = 85;
            gridViewTextBoxColumn3.MinWidth = 85;
            gridViewTextBoxColumn3.Name = "EndRowIndexDisplayValue";
            gridViewTextBoxColumn3.RowSpan = 0;
            gridViewTextBoxColumn3.Width = 85;
            this.grdColumnMapping.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdColumnMapping.MasterTemplate.Columns.Add(gridViewComboBoxColumn1);
            this.grdColumnMapping.MasterTemplate.Columns.Add(gridViewComboBoxColumn2);
            this.grdColumnMapping.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grdColumnMapping.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
            this.grdColumnMapping.MasterTemplate.EnableGrouping = false;
            this.grdColumnMapping.MasterTemplate.EnableSorting = false;
            this.grdColumnMapping.MasterTemplate.ShowFilteringRow = false;
            this.grdColumnMapping.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdColumnMapping.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdColumnMapping.Name = "grdColumnMapping";
            this.grdColumnMapping.ShowHeaderCellButtons = true;
            this.grdColumnMapping.Size = new System.Drawing.Size(414, 153);
            this.grdColumnMapping.TabIndex = 3;
            this.grdColumnMapping.Text = "cxGridView1";
            this.grdColumnMapping.ThemeName = "AlmevanTheme";
            this.grdColumnMapping.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(this.grdColumnMapping_RowSelectionChanged);
            this.grdColumnMapping.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdColumnMapping_CellValueChanged);
            this.grdColumnMapping.CellEditorInitialized += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdColumnMapping_CellEditorInitialized);
            // 
            // btnBrowse
            // 
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browsing;
            this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowse.Location = new System.Drawing.Point(389, 7);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 13;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // ExtraContentImportExcelControl
            // 
            this.AccessibleName = "ExtraContentImportExcelControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.grdColumnMapping);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lblFile);
            this.Name = "ExtraContentImportExcelControl";
            this.Size = new System.Drawing.Size(414, 193);
            ((System.ComponentModel.ISupportInitialize)(this.grdColumnMapping.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdColumnMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.OpenFileDialog dlgOpenDialog;
        private CxGridView grdColumnMapping;
        private CommonActionButton btnBrowse;
    }
}
