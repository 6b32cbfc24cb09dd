namespace Almevan.Shared.UI
{
    partial class CriteriaEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CriteriaEditor));
            this.txtCriteria = new System.Windows.Forms.TextBox();
            this.btnInsert = new Button();
            this.tipInfo = new System.Windows.Forms.ToolTip(this.components);
            this.picFormatTip = new System.Windows.Forms.PictureBox();
            this.lblCriteria = new System.Windows.Forms.Label();
            this.grpInsertCriteria = new System.Windows.Forms.GroupBox();
            this.lblCriteriaType = new System.Windows.Forms.Label();
            this.cboCriteriaType = new CxComboBox();
            this.panCriteriaType = new System.Windows.Forms.Panel();
            this.btnApply = new Button();
            this.tlpCriteria = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.picFormatTip)).BeginInit();
            this.grpInsertCriteria.SuspendLayout();
            this.tlpCriteria.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtCriteria
            // 
            this.txtCriteria.AccessibleName = "txtCriteria";
            this.txtCriteria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCriteria.HideSelection = false;
            this.txtCriteria.Location = new System.Drawing.Point(51, 5);
            this.txtCriteria.Name = "txtCriteria";
            this.txtCriteria.Size = new System.Drawing.Size(533, 20);
            this.txtCriteria.TabIndex = 1;
            // 
            // btnInsert
            // 
            this.btnInsert.AccessibleName = "btnInsert";
            this.btnInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInsert.Location = new System.Drawing.Point(626, 213);
            this.btnInsert.Name = "btnInsert";
            this.btnInsert.Size = new System.Drawing.Size(75, 23);
            this.btnInsert.TabIndex = 2;
            this.btnInsert.Text = "Insert";
            this.btnInsert.UseVisualStyleBackColor = true;
            this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
            // 
            // tipInfo
            // 
            this.tipInfo.AutoPopDelay = 32766;
            this.tipInfo.InitialDelay = 500;
            this.tipInfo.ReshowDelay = 100;
            // 
            // picFormatTip
            // 
            this.picFormatTip.AccessibleName = "picFormatTip";
            this.picFormatTip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.picFormatTip.ErrorImage = null;
            this.picFormatTip.Image = global::Almevan.Shared.UI.Properties.Resources.Info_ToolTip;
            this.picFormatTip.InitialImage = null;
            this.picFormatTip.Location = new System.Drawing.Point(590, 7);
            this.picFormatTip.Name = "picFormatTip";
            this.picFormatTip.Size = new System.Drawing.Size(16, 16);
            this.picFormatTip.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picFormatTip.TabIndex = 13;
            this.picFormatTip.TabStop = false;
            this.tipInfo.SetToolTip(this.picFormatTip, resources.GetString("picFormatTip.ToolTip"));
            // 
            // lblCriteria
            // 
            this.lblCriteria.AccessibleName = "lblCriteria";
            this.lblCriteria.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCriteria.AutoSize = true;
            this.lblCriteria.Location = new System.Drawing.Point(3, 8);
            this.lblCriteria.Name = "lblCriteria";
            this.lblCriteria.Size = new System.Drawing.Size(42, 13);
            this.lblCriteria.TabIndex = 0;
            this.lblCriteria.Text = "Criteria:";
            // 
            // grpInsertCriteria
            // 
            this.grpInsertCriteria.AccessibleName = "grpInsertCriteria";
            this.grpInsertCriteria.Controls.Add(this.lblCriteriaType);
            this.grpInsertCriteria.Controls.Add(this.cboCriteriaType);
            this.grpInsertCriteria.Controls.Add(this.panCriteriaType);
            this.grpInsertCriteria.Controls.Add(this.btnInsert);
            this.grpInsertCriteria.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpInsertCriteria.Location = new System.Drawing.Point(8, 53);
            this.grpInsertCriteria.Margin = new System.Windows.Forms.Padding(8);
            this.grpInsertCriteria.Name = "grpInsertCriteria";
            this.grpInsertCriteria.Size = new System.Drawing.Size(707, 242);
            this.grpInsertCriteria.TabIndex = 1;
            this.grpInsertCriteria.TabStop = false;
            this.grpInsertCriteria.Text = "Insert Criteria";
            // 
            // lblCriteriaType
            // 
            this.lblCriteriaType.AccessibleName = "lblCriteriaType";
            this.lblCriteriaType.AutoSize = true;
            this.lblCriteriaType.Location = new System.Drawing.Point(11, 29);
            this.lblCriteriaType.Name = "lblCriteriaType";
            this.lblCriteriaType.Size = new System.Drawing.Size(34, 13);
            this.lblCriteriaType.TabIndex = 0;
            this.lblCriteriaType.Text = "Type:";
            // 
            // cboCriteriaType
            // 
            this.cboCriteriaType.AccessibleName = "cboCriteriaType";
            this.cboCriteriaType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboCriteriaType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCriteriaType.FormattingEnabled = true;
            this.cboCriteriaType.Location = new System.Drawing.Point(51, 26);
            this.cboCriteriaType.Name = "cboCriteriaType";
            this.cboCriteriaType.Size = new System.Drawing.Size(237, 21);
            this.cboCriteriaType.TabIndex = 1;
            // 
            // panCriteriaType
            // 
            this.panCriteriaType.AccessibleName = "panCriteriaType";
            this.panCriteriaType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panCriteriaType.Location = new System.Drawing.Point(34, 53);
            this.panCriteriaType.Name = "panCriteriaType";
            this.panCriteriaType.Size = new System.Drawing.Size(667, 154);
            this.panCriteriaType.TabIndex = 3;
            // 
            // btnApply
            // 
            this.btnApply.AccessibleName = "btnApply";
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnApply.ButtonStyle = ButtonStyle.Highlight;
            this.btnApply.Location = new System.Drawing.Point(629, 3);
            this.btnApply.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 24);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // tlpCriteria
            // 
            this.tlpCriteria.AccessibleName = "tlpCriteria";
            this.tlpCriteria.AutoSize = true;
            this.tlpCriteria.ColumnCount = 4;
            this.tlpCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpCriteria.Controls.Add(this.txtCriteria, 1, 0);
            this.tlpCriteria.Controls.Add(this.lblCriteria, 0, 0);
            this.tlpCriteria.Controls.Add(this.btnApply, 3, 0);
            this.tlpCriteria.Controls.Add(this.picFormatTip, 2, 0);
            this.tlpCriteria.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpCriteria.Location = new System.Drawing.Point(8, 15);
            this.tlpCriteria.Name = "tlpCriteria";
            this.tlpCriteria.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.tlpCriteria.RowCount = 1;
            this.tlpCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpCriteria.Size = new System.Drawing.Size(707, 38);
            this.tlpCriteria.TabIndex = 0;
            // 
            // CriteriaEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(723, 303);
            this.Controls.Add(this.grpInsertCriteria);
            this.Controls.Add(this.tlpCriteria);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(739, 337);
            this.Name = "CriteriaEditor";
            this.Padding = new System.Windows.Forms.Padding(8, 15, 8, 8);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Edit Criteria";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CriteriaEditor_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picFormatTip)).EndInit();
            this.grpInsertCriteria.ResumeLayout(false);
            this.grpInsertCriteria.PerformLayout();
            this.tlpCriteria.ResumeLayout(false);
            this.tlpCriteria.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtCriteria;
        private Button btnInsert;
        private System.Windows.Forms.ToolTip tipInfo;
        private System.Windows.Forms.PictureBox picFormatTip;
        private System.Windows.Forms.Label lblCriteria;
        private System.Windows.Forms.GroupBox grpInsertCriteria;
        private System.Windows.Forms.Label lblCriteriaType;
        private CxComboBox cboCriteriaType;
        private System.Windows.Forms.Panel panCriteriaType;
        private Button btnApply;
        private System.Windows.Forms.TableLayoutPanel tlpCriteria;
    }
}
