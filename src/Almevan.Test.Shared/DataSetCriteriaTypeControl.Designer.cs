namespace Almevan.Test.Shared
{
    partial class DataSetCriteriaTypeControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Almevan.Shared.UI.CommonActionButton btnBrowse;
        private System.Windows.Forms.Label lblTaskPath;
        private System.Windows.Forms.TextBox txtTaskPath;
        private System.Windows.Forms.Label lblTaskIteration;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.Label lblRow;
        private System.Windows.Forms.Label lblTable;
        private System.Windows.Forms.TableLayoutPanel tlpField;
        private System.Windows.Forms.ComboBox cboTaskIteration;
        private System.Windows.Forms.ComboBox cboColumn;
        private System.Windows.Forms.ComboBox cboRow;
        private System.Windows.Forms.ComboBox cboTable;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnBrowse = new Almevan.Shared.UI.CommonActionButton();
            this.lblTaskPath = new System.Windows.Forms.Label();
            this.txtTaskPath = new System.Windows.Forms.TextBox();
            this.lblTaskIteration = new System.Windows.Forms.Label();
            this.lblColumn = new System.Windows.Forms.Label();
            this.lblRow = new System.Windows.Forms.Label();
            this.lblTable = new System.Windows.Forms.Label();
            this.tlpField = new System.Windows.Forms.TableLayoutPanel();
            this.cboTaskIteration = new System.Windows.Forms.ComboBox();
            this.cboColumn = new System.Windows.Forms.ComboBox();
            this.cboRow = new System.Windows.Forms.ComboBox();
            this.cboTable = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).BeginInit();
            this.tlpField.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnBrowse
            // 
            this.btnBrowse.AccessibleName = "btnBrowse";
            this.btnBrowse.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnBrowse.Location = new System.Drawing.Point(638, 5);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowse.Size = new System.Drawing.Size(22, 20);
            this.btnBrowse.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.TabStop = false;
            this.btnBrowse.ToolTipDuration = 1500;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblTaskPath
            // 
            this.lblTaskPath.AccessibleName = "lblTaskPath";
            this.lblTaskPath.AutoSize = true;
            this.lblTaskPath.Location = new System.Drawing.Point(3, 8);
            this.lblTaskPath.Name = "lblTaskPath";
            this.lblTaskPath.Size = new System.Drawing.Size(58, 13);
            this.lblTaskPath.TabIndex = 14;
            this.lblTaskPath.Text = "Task path:";
            // 
            // txtTaskPath
            // 
            this.txtTaskPath.AccessibleName = "txtTaskPath";
            this.txtTaskPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtTaskPath.Location = new System.Drawing.Point(67, 5);
            this.txtTaskPath.Name = "txtTaskPath";
            this.txtTaskPath.Size = new System.Drawing.Size(562, 20);
            this.txtTaskPath.TabIndex = 13;
            // 
            // lblTaskIteration
            // 
            this.lblTaskIteration.AccessibleName = "lblTaskIteration";
            this.lblTaskIteration.AutoSize = true;
            this.lblTaskIteration.Location = new System.Drawing.Point(13, 38);
            this.lblTaskIteration.Name = "lblTaskIteration";
            this.lblTaskIteration.Size = new System.Drawing.Size(48, 13);
            this.lblTaskIteration.TabIndex = 17;
            this.lblTaskIteration.Text = "Iteration:";
            // 
            // lblColumn
            // 
            this.lblColumn.AccessibleName = "lblTaskIteration";
            this.lblColumn.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblColumn.AutoSize = true;
            this.lblColumn.Location = new System.Drawing.Point(3, 9);
            this.lblColumn.Name = "label1";
            this.lblColumn.Size = new System.Drawing.Size(45, 13);
            this.lblColumn.TabIndex = 19;
            this.lblColumn.Text = "Column:";
            // 
            // lblRow
            // 
            this.lblRow.AccessibleName = "lblTaskIteration";
            this.lblRow.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRow.AutoSize = true;
            this.lblRow.Location = new System.Drawing.Point(279, 9);
            this.lblRow.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            this.lblRow.Name = "label2";
            this.lblRow.Size = new System.Drawing.Size(32, 13);
            this.lblRow.TabIndex = 20;
            this.lblRow.Text = "Row:";
            // 
            // lblTable
            // 
            this.lblTable.AccessibleName = "lblTaskIteration";
            this.lblTable.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTable.AutoSize = true;
            this.lblTable.Location = new System.Drawing.Point(428, 9);
            this.lblTable.Margin = new System.Windows.Forms.Padding(8, 0, 3, 0);
            this.lblTable.Name = "label3";
            this.lblTable.Size = new System.Drawing.Size(37, 13);
            this.lblTable.TabIndex = 21;
            this.lblTable.Text = "Table:";
            // 
            // tlpField
            // 
            this.tlpField.AccessibleName = "tlpField";
            this.tlpField.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tlpField.ColumnCount = 6;
            this.tlpField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlpField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tlpField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpField.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpField.Controls.Add(this.cboTable, 5, 0);
            this.tlpField.Controls.Add(this.cboColumn, 1, 0);
            this.tlpField.Controls.Add(this.cboRow, 3, 0);
            this.tlpField.Controls.Add(this.lblTable, 4, 0);
            this.tlpField.Controls.Add(this.lblRow, 2, 0);
            this.tlpField.Controls.Add(this.lblColumn, 0, 0);
            this.tlpField.Location = new System.Drawing.Point(13, 71);
            this.tlpField.Name = "tlpField";
            this.tlpField.RowCount = 1;
            this.tlpField.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpField.Size = new System.Drawing.Size(616, 32);
            this.tlpField.TabIndex = 24;
            // 
            // cboTaskIteration
            // 
            this.cboTaskIteration.AccessibleName = "cboTaskIteration";
            this.cboTaskIteration.FormattingEnabled = true;
            this.cboTaskIteration.Location = new System.Drawing.Point(67, 34);
            this.cboTaskIteration.Name = "cboTaskIteration";
            this.cboTaskIteration.Size = new System.Drawing.Size(100, 21);
            this.cboTaskIteration.TabIndex = 25;
            // 
            // cboColumn
            // 
            this.cboColumn.AccessibleName = "cboColumn";
            this.cboColumn.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cboColumn.FormattingEnabled = true;
            this.cboColumn.Location = new System.Drawing.Point(54, 5);
            this.cboColumn.Name = "cboColumn";
            this.cboColumn.Size = new System.Drawing.Size(214, 21);
            this.cboColumn.TabIndex = 26;
            // 
            // cboRow
            // 
            this.cboRow.AccessibleName = "cboRow";
            this.cboRow.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cboRow.FormattingEnabled = true;
            this.cboRow.Location = new System.Drawing.Point(317, 5);
            this.cboRow.Name = "cboRow";
            this.cboRow.Size = new System.Drawing.Size(100, 21);
            this.cboRow.TabIndex = 26;
            // 
            // cboTable
            // 
            this.cboTable.AccessibleName = "cboTable";
            this.cboTable.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cboTable.FormattingEnabled = true;
            this.cboTable.Location = new System.Drawing.Point(471, 5);
            this.cboTable.Name = "cboTable";
            this.cboTable.Size = new System.Drawing.Size(142, 21);
            this.cboTable.TabIndex = 27;
            // 
            // DataSetCriteriaTypeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cboTaskIteration);
            this.Controls.Add(this.tlpField);
            this.Controls.Add(this.lblTaskIteration);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblTaskPath);
            this.Controls.Add(this.txtTaskPath);
            this.Name = "DataSetCriteriaTypeControl";
            this.Size = new System.Drawing.Size(667, 154);
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowse)).EndInit();
            this.tlpField.ResumeLayout(false);
            this.tlpField.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
