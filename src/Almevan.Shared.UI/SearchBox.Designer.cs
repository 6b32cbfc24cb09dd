namespace Almevan.Shared.UI
{
    partial class SearchBox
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
            this.textBox = new System.Windows.Forms.TextBox();
            this.lblNullText = new System.Windows.Forms.Label();
            this.btnClear = new Almevan.Shared.UI.MouseHoverPictureBox();
            this.btnContextMenu = new Almevan.Shared.UI.MouseHoverPictureBox();
            this.btnSearch = new Almevan.Shared.UI.MouseHoverPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnContextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).BeginInit();
            this.SuspendLayout();
            // textBox
            this.textBox.AccessibleName = "textBox";
            this.textBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Location = new System.Drawing.Point(3, 3);
            this.textBox.Margin = new System.Windows.Forms.Padding(0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(238, 13);
            this.textBox.TabIndex = 0;
            this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBox.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
            this.textBox.Leave += new System.EventHandler(this.textBox_Leave);
            // lblNullText
            this.lblNullText.AccessibleName = "lblNullText";
            this.lblNullText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNullText.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lblNullText.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNullText.ForeColor = System.Drawing.Color.DarkGray;
            this.lblNullText.Location = new System.Drawing.Point(3, 3);
            this.lblNullText.Name = "lblNullText";
            this.lblNullText.Size = new System.Drawing.Size(226, 15);
            this.lblNullText.TabIndex = 4;
            this.lblNullText.Click += new System.EventHandler(this.lblNullText_Click);
            // btnClear
            this.btnClear.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnClear.ImageHovered = null;
            this.btnClear.Location = new System.Drawing.Point(255, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(14, 15);
            this.btnClear.TabIndex = 5;
            this.btnClear.TabStop = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // btnContextMenu
            this.btnContextMenu.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnContextMenu.ImageHovered = null;
            this.btnContextMenu.Location = new System.Drawing.Point(269, 3);
            this.btnContextMenu.Name = "btnContextMenu";
            this.btnContextMenu.Size = new System.Drawing.Size(14, 15);
            this.btnContextMenu.TabIndex = 6;
            this.btnContextMenu.TabStop = false;
            this.btnContextMenu.Click += new System.EventHandler(this.btnContextMenu_Click);
            // btnSearch
            this.btnSearch.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSearch.ImageHovered = null;
            this.btnSearch.Location = new System.Drawing.Point(241, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(14, 15);
            this.btnSearch.TabIndex = 7;
            this.btnSearch.TabStop = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // SearchBox
            this.AccessibleName = "CxTextBox";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblNullText);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnContextMenu);
            this.Name = "SearchBox";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(286, 21);
            ((System.ComponentModel.ISupportInitialize)(this.btnClear)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnContextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnSearch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Fields

        private System.Windows.Forms.TextBox textBox;
        private System.Windows.Forms.Label lblNullText;
        private MouseHoverPictureBox btnClear;
        private MouseHoverPictureBox btnContextMenu;
        private MouseHoverPictureBox btnSearch;

        #endregion
    }
}
