namespace Almevan.Shared.UI
{
	partial class RegexCriteriaControl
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
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            CustomDeleteColumn deleteColumn = new CustomDeleteColumn();
            this.grdCriteriaRegex = new Almevan.Shared.UI.CxGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteriaRegex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteriaRegex.MasterTemplate)).BeginInit();
            this.SuspendLayout();
            // grdCriteriaRegex
            this.grdCriteriaRegex.AccessibleName = "grdCriteriaRegex";
            this.grdCriteriaRegex.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdCriteriaRegex.AllowCellReadOnlyStyle = true;
            this.grdCriteriaRegex.AllowUserToAddRows = true;
            this.grdCriteriaRegex.AllowUserToDeleteRows = true;
            this.grdCriteriaRegex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCriteriaRegex.DrawBorders = true;
            this.grdCriteriaRegex.Location = new System.Drawing.Point(0, 0);
            this.grdCriteriaRegex.MasterTemplate.AllowAddNewRow = false;
            this.grdCriteriaRegex.MasterTemplate.AllowCellContextMenu = false;
            this.grdCriteriaRegex.MasterTemplate.AllowColumnChooser = false;
            this.grdCriteriaRegex.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdCriteriaRegex.MasterTemplate.AllowColumnReorder = false;
            this.grdCriteriaRegex.MasterTemplate.AllowDeleteRow = false;
            this.grdCriteriaRegex.MasterTemplate.AllowRowResize = false;
            this.grdCriteriaRegex.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "NAME";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.MinWidth = 70;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.Width = 200;
            gridViewTextBoxColumn2.FieldName = "Regex";
            gridViewTextBoxColumn2.HeaderText = "REGEX";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.MinWidth = 70;
            gridViewTextBoxColumn2.Name = "Regex";
            gridViewTextBoxColumn2.Width = 438;
            deleteColumn.AllowResize = false;
            deleteColumn.AllowSort = false;
            deleteColumn.HeaderText = "";
            deleteColumn.MaxWidth = 30;
            deleteColumn.MinWidth = 30;
            deleteColumn.Name = "Delete";
            deleteColumn.Width = 30;
            this.grdCriteriaRegex.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdCriteriaRegex.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grdCriteriaRegex.MasterTemplate.Columns.Add(deleteColumn);
            this.grdCriteriaRegex.MasterTemplate.EnableGrouping = false;
            this.grdCriteriaRegex.MasterTemplate.ShowFilteringRow = false;
            this.grdCriteriaRegex.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdCriteriaRegex.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdCriteriaRegex.Name = "grdCriteriaRegex";
            this.grdCriteriaRegex.ShowHeaderCellButtons = true;
            this.grdCriteriaRegex.Size = new System.Drawing.Size(667, 154);
            this.grdCriteriaRegex.TabIndex = 0;
            this.grdCriteriaRegex.Text = "cxGridView1";
            this.grdCriteriaRegex.ThemeName = "AlmevanTheme";
            this.grdCriteriaRegex.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdCriteriaRegex_DeleteAll_Clicked);
            this.grdCriteriaRegex.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdCriteriaRegex_DeleteClick);
            this.grdCriteriaRegex.AddClick += new System.EventHandler<System.EventArgs>(this.grdCriteriaRegex_AddClick);
            // RegexCriteriaControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.grdCriteriaRegex);
            this.Name = "RegexCriteriaControl";
            this.Size = new System.Drawing.Size(667, 154);
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteriaRegex.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCriteriaRegex)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private Shared.UI.CxGridView grdCriteriaRegex;
	}
}
