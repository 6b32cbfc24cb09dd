namespace Almevan.Connectors.Iguana.UI
{
    partial class MessageEncoding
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
                ckEscape8BitCharInACK.CheckedChanged -= ckEscape8BitCharInACK_CheckedChanged;
                txtEscapeChar.Enter -= txtEscapeChar_Enter;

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
            this.cboMessageEncoding = new System.Windows.Forms.ComboBox();
            this.ckEscape8BitCharInACK = new System.Windows.Forms.CheckBox();
            this.rbEscapeAutomatically = new System.Windows.Forms.RadioButton();
            this.rbEscapeCustom = new System.Windows.Forms.RadioButton();
            this.txtEscapeChar = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cboMessageEncoding
            // 
            this.cboMessageEncoding.AccessibleName = "cboMessageEncoding";
            this.cboMessageEncoding.DisplayMember = "Key";
            this.cboMessageEncoding.FormattingEnabled = true;
            this.cboMessageEncoding.Location = new System.Drawing.Point(3, 3);
            this.cboMessageEncoding.Name = "cboMessageEncoding";
            this.cboMessageEncoding.Size = new System.Drawing.Size(207, 21);
            this.cboMessageEncoding.TabIndex = 0;
            this.cboMessageEncoding.ValueMember = "Value";
            // 
            // ckEscape8BitCharInACK
            // 
            this.ckEscape8BitCharInACK.AccessibleName = "ckEscape";
            this.ckEscape8BitCharInACK.AutoSize = true;
            this.ckEscape8BitCharInACK.Location = new System.Drawing.Point(3, 30);
            this.ckEscape8BitCharInACK.Name = "ckEscape8BitCharInACK";
            this.ckEscape8BitCharInACK.Size = new System.Drawing.Size(207, 17);
            this.ckEscape8BitCharInACK.TabIndex = 1;
            this.ckEscape8BitCharInACK.Text = "Escape 8-bit characters in ACKs (HL7)";
            this.ckEscape8BitCharInACK.UseVisualStyleBackColor = true;
            this.ckEscape8BitCharInACK.CheckedChanged += new System.EventHandler(this.ckEscape8BitCharInACK_CheckedChanged);
            // 
            // rbEscapeAutomatically
            // 
            this.rbEscapeAutomatically.AccessibleName = "rbEscapeAutomatically";
            this.rbEscapeAutomatically.AutoSize = true;
            this.rbEscapeAutomatically.Location = new System.Drawing.Point(18, 50);
            this.rbEscapeAutomatically.Name = "rbEscapeAutomatically";
            this.rbEscapeAutomatically.Size = new System.Drawing.Size(206, 17);
            this.rbEscapeAutomatically.TabIndex = 2;
            this.rbEscapeAutomatically.TabStop = true;
            this.rbEscapeAutomatically.Text = "Automatically detect escape character";
            this.rbEscapeAutomatically.UseVisualStyleBackColor = true;
            // 
            // rbEscapeCustom
            // 
            this.rbEscapeCustom.AutoSize = true;
            this.rbEscapeCustom.Location = new System.Drawing.Point(18, 73);
            this.rbEscapeCustom.Name = "rbEscapeCustom";
            this.rbEscapeCustom.Size = new System.Drawing.Size(121, 17);
            this.rbEscapeCustom.TabIndex = 3;
            this.rbEscapeCustom.TabStop = true;
            this.rbEscapeCustom.Text = "Always escape with ";
            this.rbEscapeCustom.UseVisualStyleBackColor = true;
            // 
            // txtEscapeChar
            // 
            this.txtEscapeChar.AccessibleName = "txtEscapeChar";
            this.txtEscapeChar.Location = new System.Drawing.Point(138, 72);
            this.txtEscapeChar.Name = "txtEscapeChar";
            this.txtEscapeChar.Size = new System.Drawing.Size(79, 20);
            this.txtEscapeChar.TabIndex = 4;
            this.txtEscapeChar.Enter += new System.EventHandler(this.txtEscapeChar_Enter);
            // 
            // MessageEncoding
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtEscapeChar);
            this.Controls.Add(this.rbEscapeCustom);
            this.Controls.Add(this.rbEscapeAutomatically);
            this.Controls.Add(this.ckEscape8BitCharInACK);
            this.Controls.Add(this.cboMessageEncoding);
            this.Name = "MessageEncoding";
            this.Size = new System.Drawing.Size(227, 95);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cboMessageEncoding;
        private System.Windows.Forms.CheckBox ckEscape8BitCharInACK;
        private System.Windows.Forms.RadioButton rbEscapeAutomatically;
        private System.Windows.Forms.RadioButton rbEscapeCustom;
        private System.Windows.Forms.TextBox txtEscapeChar;
    }
}
