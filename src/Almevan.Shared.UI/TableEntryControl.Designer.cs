using System.ComponentModel;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
	partial class TableEntryControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		private TabControl tabTableEntries;
		private TabPage tabTableEntriesPage;
		private CxGridView grdEntries;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableEntryControl));
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			CustomDeleteColumn customDeleteColumn1 = new CustomDeleteColumn();
			tabTableEntries = new TabControl();
			tabTableEntriesPage = new TabPage();
			grdEntries = new CxGridView();
			tabTableEntries.SuspendLayout();
			tabTableEntriesPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)grdEntries).BeginInit();
			((System.ComponentModel.ISupportInitialize)grdEntries.MasterTemplate).BeginInit();
			SuspendLayout();
			// 
			// tabTableEntries
			// 
			resources.ApplyResources(tabTableEntries, "tabTableEntries");
			tabTableEntries.Controls.Add(tabTableEntriesPage);
			tabTableEntries.Name = "tabTableEntries";
			tabTableEntries.SelectedIndex = 0;
			tabTableEntries.SelectedTab = tabTableEntriesPage;
			// 
			// tabTableEntriesPage
			// 
			resources.ApplyResources(tabTableEntriesPage, "tabTableEntriesPage");
			tabTableEntriesPage.BackColor = System.Drawing.Color.White;
			tabTableEntriesPage.Controls.Add(grdEntries);
			tabTableEntriesPage.Displayed = true;
			tabTableEntriesPage.ImageIndex = -1;
			tabTableEntriesPage.IsHighlighted = false;
			tabTableEntriesPage.Name = "tabTableEntriesPage";
			// 
			// grdEntries
			// 
			resources.ApplyResources(grdEntries, "grdEntries");
			grdEntries.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			grdEntries.AddRowOnAddClick = true;
			grdEntries.AllowUserToAddRows = true;
			grdEntries.AllowUserToDeleteRows = true;
			grdEntries.AllowUserToImportRows = true;
			grdEntries.DeleteRowOnDeleteClick = true;

			// 
			// 
			// 
			grdEntries.MasterTemplate.AllowAddNewRow = false;
			grdEntries.MasterTemplate.AllowCellContextMenu = false;
			grdEntries.MasterTemplate.AllowColumnChooser = false;
			grdEntries.MasterTemplate.AllowColumnHeaderContextMenu = false;
			grdEntries.MasterTemplate.AllowColumnReorder = false;
			grdEntries.MasterTemplate.AllowRowResize = false;
			grdEntries.MasterTemplate.AutoGenerateColumns = false;
			grdEntries.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewTextBoxColumn1.FieldName = "Description";
			resources.ApplyResources(gridViewTextBoxColumn1, "gridViewTextBoxColumn1");
			gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn1.MinWidth = 63;
			gridViewTextBoxColumn1.Name = "Description";
			gridViewTextBoxColumn1.Width = 199;
			gridViewTextBoxColumn2.FieldName = "Value";
			resources.ApplyResources(gridViewTextBoxColumn2, "gridViewTextBoxColumn2");
			gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn2.MinWidth = 63;
			gridViewTextBoxColumn2.Name = "Value";
			gridViewTextBoxColumn2.Width = 125;
			gridViewTextBoxColumn3.FieldName = "Comment";
			resources.ApplyResources(gridViewTextBoxColumn3, "gridViewTextBoxColumn3");
			gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewTextBoxColumn3.MinWidth = 83;
			gridViewTextBoxColumn3.Name = "Comment";
			gridViewTextBoxColumn3.Width = 200;
			customDeleteColumn1.AllowFiltering = false;
			customDeleteColumn1.AllowResize = false;
			customDeleteColumn1.AllowSort = false;
			resources.ApplyResources(customDeleteColumn1, "customDeleteColumn1");
			customDeleteColumn1.MaxWidth = 30;
			customDeleteColumn1.MinWidth = 30;
			customDeleteColumn1.Name = "Delete";
			customDeleteColumn1.Width = 30;
			grdEntries.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
			grdEntries.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
			grdEntries.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
			grdEntries.MasterTemplate.Columns.Add(customDeleteColumn1);
			grdEntries.MasterTemplate.EnableFiltering = true;
			grdEntries.MasterTemplate.EnableGrouping = false;
			grdEntries.MasterTemplate.ShowRowHeaderColumn = false;
			grdEntries.Name = "grdEntries";
			grdEntries.ThemeName = "AlmevanTheme";

			grdEntries.ImportClick += new System.EventHandler<System.EventArgs>(grdEntries_ImportClick);
			grdEntries.RowAdded += new System.EventHandler<Telerik.WinControls.UI.GridViewRowEventArgs>(grdEntries_RowAdded);
			grdEntries.RowRemoved += new System.EventHandler<System.EventArgs>(grdEntries_RowRemoved);
			grdEntries.RowSelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs>(grdEntries_RowSelectionChanged);
			grdEntries.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(grdEntries_DeleteAll_Clicked);
			grdEntries.CellValidated += new Telerik.WinControls.UI.CellValidatedEventHandler(grdEntries_CellValidated);
			// 
			// TableEntryControl
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			Controls.Add(tabTableEntries);
			Name = "TableEntryControl";
			tabTableEntries.ResumeLayout(false);
			tabTableEntriesPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)grdEntries.MasterTemplate).EndInit();
			((System.ComponentModel.ISupportInitialize)grdEntries).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}
