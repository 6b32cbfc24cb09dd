using System.Windows.Forms;
namespace Almevan.Shared.UI
{
    partial class TextEditorControl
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
            this.lblEmptyValue = new System.Windows.Forms.Label();
            this.txtValue = new Almevan.Shared.UI.CxRichTextBox();
            this.SuspendLayout();
            // 
            // lblEmptyValue
            // 
            this.lblEmptyValue.AccessibleName = "lblEmptyValue";
            this.lblEmptyValue.AutoSize = true;
            this.lblEmptyValue.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblEmptyValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblEmptyValue.Location = new System.Drawing.Point(0, 0);
            this.lblEmptyValue.Name = "lblEmptyValue";
            this.lblEmptyValue.Padding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.lblEmptyValue.Size = new System.Drawing.Size(71, 16);
            this.lblEmptyValue.TabIndex = 0;
            this.lblEmptyValue.Text = "Empty value.";
            // 
            // txtValue
            // 
            this.txtValue.AccessibleName = "txtValue";
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.Location = new System.Drawing.Point(0, 16);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(150, 134);
            this.txtValue.TabIndex = 1;
            this.txtValue.Text = "";
            this.txtValue.WordWrap = false;
            this.txtValue.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtValue_Actions_Needed);
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // TextEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblEmptyValue);
            this.Name = "TextEditorControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private Label lblEmptyValue;
        private CxRichTextBox txtValue;
    }
}
