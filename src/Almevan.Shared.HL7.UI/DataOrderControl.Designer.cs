namespace Almevan.Shared.HL7.UI {
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Almevan.Shared.UI;
    using Telerik.WinControls.UI;

    partial class DataOrderControl {

        #region CONTROLS CREATION

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private CxGridView grdDataOrders;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    // Clear data order bidings
                    ClearDataOrderBindings();

                    // Deal with the grids event
                    grdDataOrders.AddClick -= grdDataOrders_AddClick;
                    grdDataOrders.CellEditorInitialized -= grdDataOrders_CellEditorInitialized;
                    grdDataOrders.CheckAll_Clicked -= grdDataOrders_CheckAll_Clicked;
                    grdDataOrders.DeleteAll_Clicked -= grdDataOrders_DeleteAll_Clicked;
                    grdDataOrders.DeleteClick -= grdDataOrders_DeleteClick;
                    grdDataOrders.DragEnter -= grdDataOrders_DragEnter;
                    grdDataOrders.DragDrop -= grdDataOrders_DragDrop;

                    //Deal with dataOrder events
                    if (_dataOrder != null) {
                        _dataOrder.Entries_Changed -= dataOrder_Entries_Changed;
                    }

                    // Unregister view
                    _presenter?.UnregisterView();
                } catch {
                    // Ignored
                }

                components?.Dispose();
            }

            // Continue
            base.Dispose(disposing);
        }

        // Note: If you change any component constructor inside, the content of the method InitializeComponent() will be changed by the code editor.

        #endregion CONTROLS CREATION

        //This region contains user interface code.

        #region USER INTERFACE CODE

        private void InitializeComponent() {
            components = new Container();
            CustomCheckBoxColumn customCheckBoxColumn1 = new CustomCheckBoxColumn();
            GridViewComboBoxColumn gridViewComboBoxColumn1 = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridViewComboBoxColumn2 = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridViewComboBoxColumn3 = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridViewComboBoxColumn4 = new GridViewComboBoxColumn();
            GridViewComboBoxColumn gridViewComboBoxColumn5 = new GridViewComboBoxColumn();
            CustomDeleteColumn gridViewDeleteColumn1 = new CustomDeleteColumn();
            grdDataOrders = new CxGridView();
            ((ISupportInitialize)grdDataOrders).BeginInit();
            ((ISupportInitialize)grdDataOrders.MasterTemplate).BeginInit();
            base.SuspendLayout();
            // grdDataOrders
            grdDataOrders.AccessibleName = "grdDataOrders";
            grdDataOrders.AccessibleRole = AccessibleRole.Table;
            grdDataOrders.AllowBoundModeRowReorder = true;
            grdDataOrders.AllowDrop = true;
            grdDataOrders.AllowUserToAddRows = true;
            grdDataOrders.AllowUserToDeleteRows = true;
            grdDataOrders.Dock = DockStyle.Fill;
            grdDataOrders.Location = new Point(0, 0);
            grdDataOrders.MasterTemplate.AllowAddNewRow = false;
            grdDataOrders.MasterTemplate.AllowCellContextMenu = false;
            grdDataOrders.MasterTemplate.AllowColumnChooser = false;
            grdDataOrders.MasterTemplate.AllowColumnHeaderContextMenu = false;
            grdDataOrders.MasterTemplate.AllowColumnReorder = false;
            grdDataOrders.MasterTemplate.AllowDeleteRow = false;
            grdDataOrders.MasterTemplate.AllowRowResize = false;
            grdDataOrders.MasterTemplate.AutoGenerateColumns = false;
            grdDataOrders.MasterTemplate.AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Enabled";
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            customCheckBoxColumn1.MinWidth = 45;
            customCheckBoxColumn1.Name = "Enabled";
            customCheckBoxColumn1.Width = 45;
            gridViewComboBoxColumn1.AllowResize = false;
            gridViewComboBoxColumn1.FieldName = "Segment";
            gridViewComboBoxColumn1.HeaderText = "SEGMENT";
            gridViewComboBoxColumn1.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn1.MaxWidth = 80;
            gridViewComboBoxColumn1.MinWidth = 80;
            gridViewComboBoxColumn1.Name = "Segment";
            gridViewComboBoxColumn1.Width = 80;
            gridViewComboBoxColumn2.FieldName = "Field";
            gridViewComboBoxColumn2.HeaderText = "FIELD";
            gridViewComboBoxColumn2.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn2.MinWidth = 58;
            gridViewComboBoxColumn2.Name = "Field";
            gridViewComboBoxColumn2.Width = 90;
            gridViewComboBoxColumn3.FieldName = "Component";
            gridViewComboBoxColumn3.HeaderText = "COMPONENT";
            gridViewComboBoxColumn3.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn3.MinWidth = 98;
            gridViewComboBoxColumn3.Name = "Component";
            gridViewComboBoxColumn3.Width = 105;
            gridViewComboBoxColumn4.FieldName = "SubComponent";
            gridViewComboBoxColumn4.HeaderText = "SUB-COMPONENT";
            gridViewComboBoxColumn4.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn4.MinWidth = 120;
            gridViewComboBoxColumn4.Name = "SubComponent";
            gridViewComboBoxColumn4.Width = 128;
            gridViewComboBoxColumn5.FieldName = "OrderType";
            gridViewComboBoxColumn5.HeaderText = "ORDER";
            gridViewComboBoxColumn5.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewComboBoxColumn5.MinWidth = 68;
            gridViewComboBoxColumn5.Name = "OrderType";
            gridViewComboBoxColumn5.Width = 89;
            gridViewDeleteColumn1.AllowResize = false;
            gridViewDeleteColumn1.AllowSort = false;
            gridViewDeleteColumn1.HeaderText = "";
            gridViewDeleteColumn1.HeaderTextAlignment = ContentAlignment.MiddleLeft;
            gridViewDeleteColumn1.MinWidth = 30;
            gridViewDeleteColumn1.Name = "Delete";
            gridViewDeleteColumn1.Width = 30;
            grdDataOrders.MasterTemplate.Columns.AddRange(new GridViewDataColumn[] {
            customCheckBoxColumn1,
            gridViewComboBoxColumn1,
            gridViewComboBoxColumn2,
            gridViewComboBoxColumn3,
            gridViewComboBoxColumn4,
            gridViewComboBoxColumn5,
            gridViewDeleteColumn1});
            grdDataOrders.MasterTemplate.EnableFiltering = true;
            grdDataOrders.MasterTemplate.ShowFilteringRow = false;
            grdDataOrders.MasterTemplate.ShowHeaderCellButtons = true;
            grdDataOrders.MasterTemplate.ShowRowHeaderColumn = false;
            grdDataOrders.Name = "grdDataOrders";
            grdDataOrders.ShowHeaderCellButtons = true;
            grdDataOrders.Size = new Size(562, 168);
            grdDataOrders.TabIndex = 0;
            grdDataOrders.Text = "cxGridView1";
            grdDataOrders.ThemeName = "AlmevanTheme";
            grdDataOrders.DeleteAll_Clicked += grdDataOrders_DeleteAll_Clicked;
            grdDataOrders.DeleteClick += grdDataOrders_DeleteClick;
            grdDataOrders.CheckAll_Clicked += grdDataOrders_CheckAll_Clicked;
            grdDataOrders.AddClick += grdDataOrders_AddClick;
            grdDataOrders.DragEnter += grdDataOrders_DragEnter;
            grdDataOrders.CellEditorInitialized += grdDataOrders_CellEditorInitialized;
            grdDataOrders.DragDrop += grdDataOrders_DragDrop;
            // DataOrderControl
            AccessibleName = "DataOrderControl";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(grdDataOrders);
            Name = "DataOrderControl";
            Size = new Size(562, 168);
            ((ISupportInitialize)grdDataOrders.MasterTemplate).EndInit();
            ((ISupportInitialize)grdDataOrders).EndInit();
            base.ResumeLayout(false);
        }

        #endregion USER INTERFACE CODE
    }
}
