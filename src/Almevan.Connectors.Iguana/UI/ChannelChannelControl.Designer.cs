namespace Almevan.Connectors.Iguana.UI
{
	partial class ChannelChannelControl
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
				cboAddChannel.SelectionChangeCommitted -= cboAddChannel_SelectionChangeCommitted;
				grdChannels.DeleteClick -= grdChannels_DeleteClick;
				grdChannels.DeleteAll_Clicked -= grdChannels_DeleteAll_Clicked;

				if (_channel != null)
				{
					_channel.PropertyChanged -= Channel_PropertyChanged;
				}

				ClearAllBindings();

				if (_presenter != null)
				{
					_presenter.UnregisterView();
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
			Telerik.WinControls.UI.GridViewTextBoxColumn gridViewColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
			Almevan.Shared.UI.CustomDeleteColumn gridViewColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.lblChannelType = new System.Windows.Forms.Label();
			this.lblChannels = new System.Windows.Forms.Label();
			this.lblAddChannel = new System.Windows.Forms.Label();
			this.grdChannels = new Almevan.Shared.UI.CxGridView();
			this.cboAddChannel = new Almevan.Shared.UI.CxComboBox();
			this.lblChannelTypeValue = new System.Windows.Forms.Label();
			this.tlpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdChannels)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdChannels.MasterTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// tlpMain
			// 
			this.tlpMain.AccessibleName = "tlpMain";
			this.tlpMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.ColumnCount = 2;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 136F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Controls.Add(this.lblChannelType, 0, 0);
			this.tlpMain.Controls.Add(this.lblChannels, 0, 1);
			this.tlpMain.Controls.Add(this.lblAddChannel, 0, 2);
			this.tlpMain.Controls.Add(this.grdChannels, 1, 1);
			this.tlpMain.Controls.Add(this.cboAddChannel, 1, 2);
			this.tlpMain.Controls.Add(this.lblChannelTypeValue, 1, 0);
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.RowCount = 3;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.Size = new System.Drawing.Size(516, 166);
			this.tlpMain.TabIndex = 0;
			// 
			// lblChannelType
			// 
			this.lblChannelType.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblChannelType.AutoSize = true;
			this.lblChannelType.Location = new System.Drawing.Point(92, 3);
			this.lblChannelType.Name = "lblChannelType";
			this.lblChannelType.Size = new System.Drawing.Size(41, 13);
			this.lblChannelType.TabIndex = 0;
			this.lblChannelType.Text = "Source";
			// 
			// lblChannels
			// 
			this.lblChannels.AccessibleName = "lblChannels";
			this.lblChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblChannels.AutoSize = true;
			this.lblChannels.Location = new System.Drawing.Point(40, 22);
			this.lblChannels.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.lblChannels.Name = "lblChannels";
			this.lblChannels.Size = new System.Drawing.Size(93, 13);
			this.lblChannels.TabIndex = 1;
			this.lblChannels.Text = "Source channel(s)";
			// 
			// lblAddChannel
			// 
			this.lblAddChannel.AccessibleName = "lblAddChannel";
			this.lblAddChannel.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblAddChannel.AutoSize = true;
			this.lblAddChannel.Location = new System.Drawing.Point(22, 146);
			this.lblAddChannel.Name = "lblAddChannel";
			this.lblAddChannel.Size = new System.Drawing.Size(111, 13);
			this.lblAddChannel.TabIndex = 2;
			this.lblAddChannel.Text = "Add a source channel";
			// 
			// grdChannels
			// 
			this.grdChannels.AccessibleName = "grdChannels";
			this.grdChannels.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
			this.grdChannels.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.grdChannels.DrawBorders = true;
			this.grdChannels.Location = new System.Drawing.Point(139, 22);
			this.grdChannels.MasterTemplate.AllowAddNewRow = false;
			this.grdChannels.MasterTemplate.AllowCellContextMenu = false;
			this.grdChannels.MasterTemplate.AllowColumnChooser = false;
			this.grdChannels.MasterTemplate.AllowColumnHeaderContextMenu = false;
			this.grdChannels.MasterTemplate.AllowColumnReorder = false;
			this.grdChannels.MasterTemplate.AllowDeleteRow = false;
			this.grdChannels.MasterTemplate.AllowDragToGroup = false;
			this.grdChannels.MasterTemplate.AllowEditRow = false;
			this.grdChannels.MasterTemplate.AllowRowResize = false;
			this.grdChannels.MasterTemplate.AutoGenerateColumns = false;
			this.grdChannels.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
			gridViewColumn1.FieldName = "Name";
			gridViewColumn1.HeaderText = "NAME";
			gridViewColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			gridViewColumn1.Name = "Name";
			gridViewColumn1.Width = 337;

			gridViewColumn2.AllowResize = false;
			gridViewColumn2.AllowSort = false;
			gridViewColumn2.HeaderText = "";
			gridViewColumn2.MaxWidth = 37;
			gridViewColumn2.MinWidth = 37;
			gridViewColumn2.Name = "Delete";
			gridViewColumn2.Width = 37;
			this.grdChannels.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewColumn1,
            gridViewColumn2});
			this.grdChannels.MasterTemplate.EnableGrouping = false;
			this.grdChannels.MasterTemplate.EnableSorting = false;
			this.grdChannels.MasterTemplate.ShowFilteringRow = false;
			this.grdChannels.MasterTemplate.ShowRowHeaderColumn = false;
			this.grdChannels.Name = "grdChannels";
			this.grdChannels.ShowGroupPanel = false;
			this.grdChannels.Size = new System.Drawing.Size(374, 114);
			this.grdChannels.TabIndex = 3;
			this.grdChannels.Text = "cxGridView1";
			this.grdChannels.ThemeName = "AlmevanTheme";
			this.grdChannels.DeleteAll_Clicked += grdChannels_DeleteAll_Clicked;
			this.grdChannels.DeleteClick += grdChannels_DeleteClick;
			// 
			// cboAddChannel
			// 
			this.cboAddChannel.AccessibleName = "cboAddChannel";
			this.cboAddChannel.DisplayMember = "Name";
			this.cboAddChannel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cboAddChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAddChannel.FormattingEnabled = true;
			this.cboAddChannel.Location = new System.Drawing.Point(139, 142);
			this.cboAddChannel.Name = "cboAddChannel";
			this.cboAddChannel.Size = new System.Drawing.Size(200, 21);
			this.cboAddChannel.TabIndex = 4;
			this.cboAddChannel.SelectionChangeCommitted += cboAddChannel_SelectionChangeCommitted;
			// 
			// lblChannelTypeValue
			// 
			this.lblChannelTypeValue.AccessibleName = "lblChannelTypeValue";
			this.lblChannelTypeValue.AutoSize = true;
			this.lblChannelTypeValue.Location = new System.Drawing.Point(139, 3);
			this.lblChannelTypeValue.Margin = new System.Windows.Forms.Padding(3);
			this.lblChannelTypeValue.Name = "lblChannelTypeValue";
			this.lblChannelTypeValue.Size = new System.Drawing.Size(72, 13);
			this.lblChannelTypeValue.TabIndex = 5;
			this.lblChannelTypeValue.Text = "From Channel";
			// 
			// ChannelChannelControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.tlpMain);
			this.Name = "ChannelChannelControl";
			this.Size = new System.Drawing.Size(519, 169);
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdChannels.MasterTemplate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdChannels)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private System.Windows.Forms.Label lblChannelType;
		private System.Windows.Forms.Label lblChannels;
		private System.Windows.Forms.Label lblAddChannel;
		private Almevan.Shared.UI.CxGridView grdChannels;
		private Almevan.Shared.UI.CxComboBox cboAddChannel;
		private System.Windows.Forms.Label lblChannelTypeValue;
	}
}
