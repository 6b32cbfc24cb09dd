namespace Almevan.Test.Shared
{
    partial class CheckListValidationControl
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        ///
        /// <param name="disposing">
        ///  True if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ClearCheckListValidationBindings();
                    this.grdValidations.Actions_Needed -= new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidations_Actions_Needed);
                    this.grdValidations.AddClick -= new System.EventHandler<System.EventArgs>(this.grdValidations_AddClick);
                    this.grdValidations.CellClick -= new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdValidations_CellClick);
                    this.grdValidations.CellFormatting -= new Telerik.WinControls.UI.CellFormattingEventHandler(this.grdValidations_CellFormatting);
                    this.grdValidations.CheckAll_Clicked -= new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdValidations_CheckAll_Clicked);
                    this.grdValidations.DeleteAll_Clicked -= new System.EventHandler<System.EventArgs>(this.grdValidations_DeleteAll_Clicked);
                    this.grdValidations.DeleteClick -= new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidations_DeleteClick);
                    this.grdValidations.EditCellClick -= new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidations_EditCellClick);
                    if (this._checkListValidation != null)
                    {
                        this._checkListValidation.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.checkListValidation_PropertyChanged);
                    }

                    if (this._presenter != null)
                    {
                        this._presenter.UnregisterView();
                    }
                }
                catch (System.Exception)
                {
                }
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn gridViewCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewHyperlinkColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewHyperlinkColumn();
            Telerik.WinControls.UI.GridViewComboBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewComboBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn gridViewDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.grdValidations = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // 
            // grdValidations
            // 
            this.grdValidations.AccessibleName = "grdValidations";
            this.grdValidations.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdValidations.AllowBoundModeRowReorder = true;
            this.grdValidations.AllowUserToAddRows = true;
            this.grdValidations.AllowUserToDeleteRows = true;
            this.grdValidations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdValidations.DrawBorders = true;
            this.grdValidations.Location = new System.Drawing.Point(0, 0);
            // 
            // 
            // 
            this.grdValidations.MasterTemplate.AllowAddNewRow = false;
            this.grdValidations.MasterTemplate.AllowCellContextMenu = false;
            this.grdValidations.MasterTemplate.AllowColumnChooser = false;
            this.grdValidations.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdValidations.MasterTemplate.AllowColumnReorder = false;
            this.grdValidations.MasterTemplate.AllowDeleteRow = false;
            this.grdValidations.MasterTemplate.AllowDragToGroup = false;
            this.grdValidations.MasterTemplate.AllowRowReorder = true;
            this.grdValidations.MasterTemplate.AllowRowResize = false;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.AllowSort = false;
            gridViewCheckBoxColumn1.FieldName = "Enabled";
            gridViewCheckBoxColumn1.HeaderText = "";
            gridViewCheckBoxColumn1.MaxWidth = 45;
            gridViewCheckBoxColumn1.MinWidth = 45;
            gridViewCheckBoxColumn1.Name = "Enabled";
            gridViewCheckBoxColumn1.Width = 45;
            gridViewTextBoxColumn1.FieldName = "Validation";
            gridViewTextBoxColumn1.HeaderText = "CHECK";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 75;
            gridViewTextBoxColumn1.Name = "Validation";
            gridViewTextBoxColumn1.Width = 75;
            gridViewTextBoxColumn2.FieldName = "DocumentName";
            gridViewTextBoxColumn2.HeaderText = "RELATED DOCUMENT";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 130;
            gridViewTextBoxColumn2.Name = "EditDocument";
            gridViewTextBoxColumn2.Width = 130;
            gridViewTextBoxColumn3.FieldName = "DocumentName";
            gridViewTextBoxColumn3.HeaderText = "RELATED DOCUMENT";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.HyperlinkOpenAction = Telerik.WinControls.UI.HyperlinkOpenAction.OpenOnMouseClick;
            gridViewTextBoxColumn3.MinWidth = 130;
            gridViewTextBoxColumn3.Name = "BrowseDocument";
            gridViewTextBoxColumn3.Width = 130;
            gridViewTextBoxColumn4.AllowResize = false;
            gridViewTextBoxColumn4.FieldName = "Status";
            gridViewTextBoxColumn4.HeaderText = "STATUS";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.MinWidth = 75;
            gridViewTextBoxColumn4.Name = "Status";
            gridViewTextBoxColumn4.Width = 75;
            gridViewTextBoxColumn5.FieldName = "Result";
            gridViewTextBoxColumn5.HeaderText = "REASON";
            gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn5.MinWidth = 80;
            gridViewTextBoxColumn5.Name = "Result";
            gridViewTextBoxColumn5.Width = 80;
            gridViewDeleteColumn1.AllowResize = false;
            gridViewDeleteColumn1.AllowSort = false;
            gridViewDeleteColumn1.HeaderText = "";
            gridViewDeleteColumn1.MaxWidth = 30;
            gridViewDeleteColumn1.MinWidth = 30;
            gridViewDeleteColumn1.Name = "Delete";
            gridViewDeleteColumn1.Width = 30;
            this.grdValidations.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            gridViewTextBoxColumn5,
            gridViewDeleteColumn1});
            this.grdValidations.MasterTemplate.EnableFiltering = true;
            this.grdValidations.MasterTemplate.EnableGrouping = false;
            this.grdValidations.MasterTemplate.ShowFilteringRow = false;
            this.grdValidations.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdValidations.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdValidations.Name = "grdValidations";
            this.grdValidations.ShowHeaderCellButtons = true;
            this.grdValidations.Size = new System.Drawing.Size(560, 150);
            this.grdValidations.TabIndex = 0;
            this.grdValidations.ThemeName = "AlmevanTheme";
            this.grdValidations.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdValidations_DeleteAll_Clicked);
            this.grdValidations.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidations_DeleteClick);
            this.grdValidations.CheckAll_Clicked += new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdValidations_CheckAll_Clicked);
            this.grdValidations.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.grdValidations_CellFormatting);
            this.grdValidations.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidations_Actions_Needed);
            this.grdValidations.AddClick += new System.EventHandler<System.EventArgs>(this.grdValidations_AddClick);
            this.grdValidations.EditCellClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidations_EditCellClick);
            this.grdValidations.CellClick += new Telerik.WinControls.UI.GridViewCellEventHandler(this.grdValidations_CellClick);
            // 
            // CheckListValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdValidations);
            this.Name = "CheckListValidationControl";
            this.Size = new System.Drawing.Size(560, 150);
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdValidations)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Almevan.Shared.UI.CxGridView grdValidations;
    }
}
