using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.Json.UI
{
    partial class JsonEditorControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Component Designer generated code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.txtJson = new Almevan.Shared.UI.SynchronizedScrollsRichTextBox();
            this.ctxActions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxActionsBlank = new System.Windows.Forms.ToolStripMenuItem();
            this.pbError = new Almevan.Shared.UI.PictureBox(this.components);
            this.ctxActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).BeginInit();
            this.SuspendLayout();
            // 
            // txtJson
            // 
            this.txtJson.BackColor = System.Drawing.Color.White;
            this.txtJson.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtJson.ContextMenuStrip = this.ctxActions;
            this.txtJson.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtJson.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtJson.Location = new System.Drawing.Point(0, 0);
            this.txtJson.Name = "txtJson";
            this.txtJson.Size = new System.Drawing.Size(400, 400);
            this.txtJson.TabIndex = 1;
            this.txtJson.Text = "";
            this.txtJson.WordWrap = false;
            this.txtJson.TextChanged += new System.EventHandler(this.txtJson_TextChanged);
            // 
            // ctxActions
            // 
            this.ctxActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxActionsBlank});
            this.ctxActions.Name = "ctxActions";
            this.ctxActions.Size = new System.Drawing.Size(78, 26);
            this.ctxActions.Opening += new System.ComponentModel.CancelEventHandler(this.ctxActions_Opening);
            // 
            // ctxActionsBlank
            // 
            this.ctxActionsBlank.Name = "ctxActionsBlank";
            this.ctxActionsBlank.Size = new System.Drawing.Size(77, 22);
            this.ctxActionsBlank.Text = " ";
            // 
            // pbError
            // 
            this.pbError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbError.BackColor = System.Drawing.Color.White;
            this.pbError.Location = new System.Drawing.Point(379, 379);
            this.pbError.Name = "pbError";
            this.pbError.Size = new System.Drawing.Size(18, 18);
            this.pbError.TabIndex = 2;
            this.pbError.TabStop = false;
            this.pbError.ToolTipDuration = 5000;
            this.pbError.ToolTipText = "";
            this.pbError.Visible = false;
            // 
            // JsonEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbError);
            this.Controls.Add(this.txtJson);
            this.Name = "JsonEditorControl";
            this.Size = new System.Drawing.Size(400, 400);
            this.ctxActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private Almevan.Shared.UI.SynchronizedScrollsRichTextBox txtJson;
        private Almevan.Shared.UI.PictureBox pbError;
        private ContextMenuStrip ctxActions;
        private ToolStripMenuItem ctxActionsBlank;
    }
}
