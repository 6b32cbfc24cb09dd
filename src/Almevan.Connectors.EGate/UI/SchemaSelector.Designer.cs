namespace Almevan.Connectors.EGate.UI
{
    partial class SchemaSelector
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
            try
            {
                if (disposing)
                {
                    try
                    {
                        this.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
                        this.btnOpenDataAccessConnectionEditor.LinkClicked -= new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnOpenDataAccessConnectionEditor_LinkClicked);
                        this.btnConnect.Click -= new System.EventHandler(this.btnConnect_Click);
                        this.btnCancel.Click -= new System.EventHandler(this.btnCancel_Click);

                        if (this._presenter != null)
                        {
                            this._presenter.UnregisterView();
                        }
                    }
                    catch
                    {
                        //Ignore
                    }

                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }

                base.Dispose(disposing);
            }
            catch
            {
                //Ignore
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchemaSelector));
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.btnConnect = new Almevan.Shared.UI.Button();
            this.lblDataAccessConnection = new System.Windows.Forms.Label();
            this.cbxDataAccessConnection = new Almevan.Shared.UI.CxComboBox();
            this.btnOpenDataAccessConnectionEditor = new Almevan.Shared.UI.LinkLabel();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 46);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 8, 8, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.AccessibleName = "btnConnect";
            this.btnConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConnect.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnConnect.Location = new System.Drawing.Point(350, 46);
            this.btnConnect.Margin = new System.Windows.Forms.Padding(3, 8, 0, 8);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 3;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblDataAccessConnection
            // 
            this.lblDataAccessConnection.AccessibleName = "lblDataAccessConnection";
            this.lblDataAccessConnection.AutoSize = true;
            this.lblDataAccessConnection.Location = new System.Drawing.Point(8, 18);
            this.lblDataAccessConnection.Name = "lblDataAccessConnection";
            this.lblDataAccessConnection.Size = new System.Drawing.Size(70, 13);
            this.lblDataAccessConnection.TabIndex = 0;
            this.lblDataAccessConnection.Text = "Data access:";
            // 
            // cbxDataAccessConnection
            // 
            this.cbxDataAccessConnection.AccessibleName = "cbxDataAccessConnection";
            this.cbxDataAccessConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDataAccessConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxDataAccessConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDataAccessConnection.FormattingEnabled = true;
            this.cbxDataAccessConnection.Location = new System.Drawing.Point(81, 15);
            this.cbxDataAccessConnection.Name = "cbxDataAccessConnection";
            this.cbxDataAccessConnection.Size = new System.Drawing.Size(267, 21);
            this.cbxDataAccessConnection.TabIndex = 1;
            // 
            // btnOpenDataAccessConnectionEditor
            // 
            this.btnOpenDataAccessConnectionEditor.AccessibleName = "btnOpenDataAccessConnectionEditor";
            this.btnOpenDataAccessConnectionEditor.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnOpenDataAccessConnectionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenDataAccessConnectionEditor.AutoSize = true;
            this.btnOpenDataAccessConnectionEditor.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnOpenDataAccessConnectionEditor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnOpenDataAccessConnectionEditor.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnOpenDataAccessConnectionEditor.Location = new System.Drawing.Point(351, 18);
            this.btnOpenDataAccessConnectionEditor.Name = "btnOpenDataAccessConnectionEditor";
            this.btnOpenDataAccessConnectionEditor.Size = new System.Drawing.Size(75, 13);
            this.btnOpenDataAccessConnectionEditor.TabIndex = 2;
            this.btnOpenDataAccessConnectionEditor.TabStop = true;
            this.btnOpenDataAccessConnectionEditor.Text = "Connections...";
            this.btnOpenDataAccessConnectionEditor.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnOpenDataAccessConnectionEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnOpenDataAccessConnectionEditor_LinkClicked);
            // 
            // SchemaSelector
            // 
            this.AcceptButton = this.btnConnect;
            this.AccessibleName = "SchemaSelector";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 77);
            this.Controls.Add(this.btnOpenDataAccessConnectionEditor);
            this.Controls.Add(this.cbxDataAccessConnection);
            this.Controls.Add(this.lblDataAccessConnection);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 115);
            this.Name = "SchemaSelector";
            this.Text = "Schema Selector";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.Button btnConnect;
        private System.Windows.Forms.Label lblDataAccessConnection;
        private Almevan.Shared.UI.CxComboBox cbxDataAccessConnection;
        private Almevan.Shared.UI.LinkLabel btnOpenDataAccessConnectionEditor;
    }
}
