using Almevan.Shared.UI;

namespace Almevan.Connectors.Ensemble.UI
{
    partial class DataAccessConnectionInformationControl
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
                    btnOpenDatabaseConnectionEditor.LinkClicked -= btnOpenDatabaseConnectionEditor_LinkClicked;

                    this.ClearAllBinding();

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (_dataAccessConnectionInformation != null)
                    {
                        _dataAccessConnectionInformation.PropertyChanged -= this.DataAccessConnectionInformationModel_PropertyChanged;
                    }

                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch { }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOpenDatabaseConnectionEditor = new Almevan.Shared.UI.LinkLabel();
            this.cbxDatabaseConnection = new Almevan.Shared.UI.CxComboBox();
            this.lblDatabaseConnection = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOpenDatabaseConnectionEditor
            // 
            this.btnOpenDatabaseConnectionEditor.AccessibleName = "btnOpenDatabaseConnectionEditor";
            this.btnOpenDatabaseConnectionEditor.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnOpenDatabaseConnectionEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenDatabaseConnectionEditor.AutoSize = true;
            this.btnOpenDatabaseConnectionEditor.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnOpenDatabaseConnectionEditor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOpenDatabaseConnectionEditor.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnOpenDatabaseConnectionEditor.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnOpenDatabaseConnectionEditor.Location = new System.Drawing.Point(321, 6);
            this.btnOpenDatabaseConnectionEditor.Name = "btnOpenDatabaseConnectionEditor";
            this.btnOpenDatabaseConnectionEditor.Size = new System.Drawing.Size(66, 13);
            this.btnOpenDatabaseConnectionEditor.TabIndex = 5;
            this.btnOpenDatabaseConnectionEditor.TabStop = true;
            this.btnOpenDatabaseConnectionEditor.Text = "Connections";
            this.btnOpenDatabaseConnectionEditor.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnOpenDatabaseConnectionEditor.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnOpenDatabaseConnectionEditor_LinkClicked);
            // 
            // cbxDatabaseConnection
            // 
            this.cbxDatabaseConnection.AccessibleName = "cbxDatabaseConnection";
            this.cbxDatabaseConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxDatabaseConnection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbxDatabaseConnection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDatabaseConnection.FormattingEnabled = true;
            this.cbxDatabaseConnection.Location = new System.Drawing.Point(102, 3);
            this.cbxDatabaseConnection.Name = "cbxDatabaseConnection";
            this.cbxDatabaseConnection.Size = new System.Drawing.Size(218, 21);
            this.cbxDatabaseConnection.TabIndex = 4;
            // 
            // lblDatabaseConnection
            // 
            this.lblDatabaseConnection.AccessibleName = "lblDatabaseConnection";
            this.lblDatabaseConnection.AutoSize = true;
            this.lblDatabaseConnection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDatabaseConnection.Location = new System.Drawing.Point(40, 6);
            this.lblDatabaseConnection.Name = "lblDatabaseConnection";
            this.lblDatabaseConnection.Size = new System.Drawing.Size(56, 13);
            this.lblDatabaseConnection.TabIndex = 3;
            this.lblDatabaseConnection.Text = "Database:";
            this.lblDatabaseConnection.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // DataAccessConnectionInformationControl
            // 
            this.AccessibleName = "DataAccessConnectionInformationControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnOpenDatabaseConnectionEditor);
            this.Controls.Add(this.cbxDatabaseConnection);
            this.Controls.Add(this.lblDatabaseConnection);
            this.Name = "DataAccessConnectionInformationControl";
            this.Size = new System.Drawing.Size(402, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private Almevan.Shared.UI.CxComboBox cbxDatabaseConnection;
        private System.Windows.Forms.Label lblDatabaseConnection;
        private Almevan.Shared.UI.LinkLabel btnOpenDatabaseConnectionEditor;
    }
}
