namespace Almevan.Connectors.Iguana.UI
{
    partial class ReconnectSettings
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
                cboReconnect.SelectedValueChanged -= cboReconnect_SelectedValueChanged;

                ClearDataBindings();
                if (components != null)
                    components.Dispose();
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
            this.cboReconnect = new System.Windows.Forms.ComboBox();
            this.txtTime = new Almevan.Shared.UI.LabeledTextBoxControl();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblReconnectToDB = new System.Windows.Forms.Label();
            this.lblInterval = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtInterval = new Almevan.Shared.UI.LabeledTextBoxControl();
            this.tlpMain.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboReconnect
            // 
            this.cboReconnect.AccessibleName = "cboReconnect";
            this.cboReconnect.DisplayMember = "Key";
            this.cboReconnect.FormattingEnabled = true;
            this.cboReconnect.Location = new System.Drawing.Point(3, 3);
            this.cboReconnect.Name = "cboReconnect";
            this.cboReconnect.Size = new System.Drawing.Size(121, 21);
            this.cboReconnect.TabIndex = 0;
            this.cboReconnect.ValueMember = "Value";
            this.cboReconnect.SelectedValueChanged += new System.EventHandler(this.cboReconnect_SelectedValueChanged);
            // 
            // txtTime
            // 
            this.txtTime.AccessibleName = "txtTime";
            this.txtTime.AutoSize = true;
            this.txtTime.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.txtTime.BackColor = System.Drawing.Color.White;
            this.txtTime.Location = new System.Drawing.Point(130, 0);
            this.txtTime.Name = "txtTime";
            this.txtTime.PrefixLabel = "of";
            this.txtTime.ReadOnly = false;
            this.txtTime.Size = new System.Drawing.Size(88, 26);
            this.txtTime.SuffixLabel = "times";
            this.txtTime.TabIndex = 1;
            this.txtTime.Value = "";
            // 
            // tlpMain
            // 
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 121F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblReconnectToDB, 0, 0);
            this.tlpMain.Controls.Add(this.lblInterval, 0, 1);
            this.tlpMain.Controls.Add(this.panel1, 1, 0);
            this.tlpMain.Controls.Add(this.txtInterval, 1, 1);
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(342, 55);
            this.tlpMain.TabIndex = 2;
            // 
            // lblReconnectToDB
            // 
            this.lblReconnectToDB.AccessibleName = "lblReconnectToDB";
            this.lblReconnectToDB.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblReconnectToDB.AutoSize = true;
            this.lblReconnectToDB.Location = new System.Drawing.Point(22, 8);
            this.lblReconnectToDB.Name = "lblReconnectToDB";
            this.lblReconnectToDB.Size = new System.Drawing.Size(96, 13);
            this.lblReconnectToDB.TabIndex = 0;
            this.lblReconnectToDB.Text = "Reconnect to DB?";
            // 
            // lblInterval
            // 
            this.lblInterval.AccessibleName = "lblInterval";
            this.lblInterval.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(3, 35);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(115, 13);
            this.lblInterval.TabIndex = 1;
            this.lblInterval.Text = "Reconnection interval*";
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.cboReconnect);
            this.panel1.Controls.Add(this.txtTime);
            this.panel1.Location = new System.Drawing.Point(121, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(221, 29);
            this.panel1.TabIndex = 2;
            // 
            // txtInterval
            // 
            this.txtInterval.AccessibleName = "txtInterval";
            this.txtInterval.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtInterval.AutoSize = true;
            this.txtInterval.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.txtInterval.BackColor = System.Drawing.Color.White;
            this.txtInterval.Location = new System.Drawing.Point(121, 29);
            this.txtInterval.Margin = new System.Windows.Forms.Padding(0);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.PrefixLabel = "";
            this.txtInterval.ReadOnly = false;
            this.txtInterval.Size = new System.Drawing.Size(104, 26);
            this.txtInterval.SuffixLabel = "milliseconds";
            this.txtInterval.TabIndex = 3;
            this.txtInterval.Value = "";
            // 
            // ReconnectSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "ReconnectSettings";
            this.Size = new System.Drawing.Size(345, 58);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cboReconnect;
        private Almevan.Shared.UI.LabeledTextBoxControl txtTime;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblReconnectToDB;
        private System.Windows.Forms.Label lblInterval;
        private Almevan.Shared.UI.LabeledTextBoxControl txtInterval;
        private System.Windows.Forms.Panel panel1;
    }
}
