namespace Almevan.Test.Shared
{
    partial class BasicValidationControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.SplitContainer sptMain;
        private System.Windows.Forms.GroupBox panValidation;
        private System.Windows.Forms.GroupBox panLastResult;
        private Almevan.Shared.UI.CxGridView grdValidation;
        private Almevan.Shared.UI.CxRichTextBox txtLastResult;
        private Almevan.Shared.UI.PageControl pagResults;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewComboBoxColumn1 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.panValidation = new System.Windows.Forms.GroupBox();
            this.grdValidation = new Almevan.Shared.UI.CxGridView();
            this.panLastResult = new System.Windows.Forms.GroupBox();
            this.txtLastResult = new Almevan.Shared.UI.CxRichTextBox();
            this.pagResults = new Almevan.Shared.UI.PageControl();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.panValidation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidation.MasterTemplate)).BeginInit();
            this.panLastResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 0);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.panValidation);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.panLastResult);
            this.sptMain.Panel2.Controls.Add(this.pagResults);
            this.sptMain.Size = new System.Drawing.Size(697, 612);
            this.sptMain.SplitterDistance = 233;
            this.sptMain.TabIndex = 0;
            // 
            // panValidation
            // 
            this.panValidation.AccessibleName = "panValidation";
            this.panValidation.Controls.Add(this.grdValidation);
            this.panValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panValidation.Location = new System.Drawing.Point(0, 0);
            this.panValidation.Name = "panValidation";
            this.panValidation.Size = new System.Drawing.Size(697, 233);
            this.panValidation.TabIndex = 0;
            this.panValidation.TabStop = false;
            this.panValidation.Text = "Validations";
            // 
            // grdValidation
            // 
            this.grdValidation.AccessibleName = "grdValidation";
            this.grdValidation.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidation.AllowUserToAddRows = true;
            this.grdValidation.AllowUserToDeleteRows = true;
            this.grdValidation.BackColor = System.Drawing.Color.White;
            this.grdValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidation.EnableHotTracking = false;
            this.grdValidation.Location = new System.Drawing.Point(3, 16);
            // 
            // 
            // 
            this.grdValidation.MasterTemplate.AllowAddNewRow = false;
            this.grdValidation.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidation.MasterTemplate.AllowColumnChooser = false;
            this.grdValidation.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdValidation.MasterTemplate.AllowColumnReorder = false;
            this.grdValidation.MasterTemplate.AllowColumnResize = false;
            this.grdValidation.MasterTemplate.AllowDragToGroup = false;
            this.grdValidation.MasterTemplate.AllowRowResize = false;
            this.grdValidation.MasterTemplate.AutoGenerateColumns = false;
            this.grdValidation.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Enabled";
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.MaxWidth = 33;
            customCheckBoxColumn1.MinWidth = 33;
            customCheckBoxColumn1.Name = "Enabled";
            customCheckBoxColumn1.Width = 33;
            gridViewComboBoxColumn1.FieldName = "Operator";
            gridViewComboBoxColumn1.HeaderText = "OPERATOR";
            gridViewComboBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MinWidth = 84;
            gridViewComboBoxColumn1.Name = "Operator";
            gridViewComboBoxColumn1.Width = 197;
            gridViewTextBoxColumn1.FieldName = "Value";
            gridViewTextBoxColumn1.HeaderText = "VALUE";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 61;
            gridViewTextBoxColumn1.Name = "Value";
            gridViewTextBoxColumn1.Width = 433;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 30;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdValidation.MasterTemplate.Columns.Add(customCheckBoxColumn1);
            this.grdValidation.MasterTemplate.Columns.Add(gridViewComboBoxColumn1);
            this.grdValidation.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdValidation.MasterTemplate.Columns.Add(customDeleteColumn1);
            this.grdValidation.MasterTemplate.EnableGrouping = false;
            this.grdValidation.MasterTemplate.EnableSorting = false;
            this.grdValidation.MasterTemplate.ShowFilteringRow = false;
            this.grdValidation.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidation.Name = "grdValidation";
            this.grdValidation.ShowGroupPanel = false;
            this.grdValidation.Size = new System.Drawing.Size(691, 214);
            this.grdValidation.TabIndex = 1;
            this.grdValidation.ThemeName = "AlmevanTheme";
            this.grdValidation.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdValidation_DeleteAll_Clicked);
            this.grdValidation.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidation_DeleteClick);
            this.grdValidation.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdValidation_CheckAll_Clicked);
            this.grdValidation.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidation_Actions_Needed);
            this.grdValidation.AddClick += new System.EventHandler<System.EventArgs>(this.grdValidation_AddClick);
            // 
            // panLastResult
            // 
            this.panLastResult.AccessibleName = "panLastResult";
            this.panLastResult.Controls.Add(this.txtLastResult);
            this.panLastResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLastResult.Location = new System.Drawing.Point(0, 0);
            this.panLastResult.Name = "panLastResult";
            this.panLastResult.Size = new System.Drawing.Size(697, 348);
            this.panLastResult.TabIndex = 0;
            this.panLastResult.TabStop = false;
            this.panLastResult.Text = "Sample Result to Validate";
            // 
            // txtLastResult
            // 
            this.txtLastResult.AccessibleName = "txtLastResult";
            this.txtLastResult.BackColor = System.Drawing.Color.White;
            this.txtLastResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtLastResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtLastResult.Location = new System.Drawing.Point(3, 16);
            this.txtLastResult.Name = "txtLastResult";
            this.txtLastResult.ReadOnly = true;
            this.txtLastResult.Size = new System.Drawing.Size(691, 329);
            this.txtLastResult.TabIndex = 1;
            this.txtLastResult.Text = "";
            this.txtLastResult.WordWrap = false;
            this.txtLastResult.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtLastResult_Actions_Needed);
            // 
            // pagResults
            // 
            this.pagResults.AccessibleName = "pagResults";
            this.pagResults.AfterSizeChangedEnabled = false;
            this.pagResults.BackColor = System.Drawing.Color.White;
            this.pagResults.CurrentPage = 1;
            this.pagResults.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagResults.Location = new System.Drawing.Point(0, 348);
            this.pagResults.Margin = new System.Windows.Forms.Padding(0);
            this.pagResults.Name = "pagResults";
            this.pagResults.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pagResults.PageLabel = "";
            this.pagResults.Size = new System.Drawing.Size(697, 27);
            this.pagResults.TabIndex = 1;
            this.pagResults.TotalPage = 1234;
            this.pagResults.Page_SelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.PageSelectionChangedEventArgs>(this.pagResults_Page_SelectionChanged);
            // 
            // BasicValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Name = "BasicValidationControl";
            this.Size = new System.Drawing.Size(697, 612);
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.panValidation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdValidation.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidation)).EndInit();
            this.panLastResult.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
