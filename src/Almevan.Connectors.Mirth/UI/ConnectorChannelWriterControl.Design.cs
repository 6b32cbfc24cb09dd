/*
 * Lays out the control as a two-column table: a fixed 146-pixel label column on the left, and a
 * stretching right column holding the channel combo box, a yes/no control and a multiline template
 * box. Dispose runs ClearAllBindings, unhooks Connector_PropertyChanged, calls UnregisterView on
 * the presenter, then disposes components.
 */
namespace Almevan.Connectors.Mirth.UI
{
    partial class ConnectorChannelWriterControl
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
                ClearAllBindings();

                // Either field may still be null here, for example if Dispose runs before a
                // connector or presenter was assigned.
                if (_connector != null)
                {
                    _connector.PropertyChanged -= Connector_PropertyChanged;
                }

                if (_presenter != null)
                {
                    _presenter.UnregisterView();
                }

                if (components != null) components.Dispose();
            }
            // Runs whether or not disposing is true, after this control's own teardown.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblChannelName = new System.Windows.Forms.Label();
            this.lblWaitForChannelResponse = new System.Windows.Forms.Label();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.yesNoWaitForChannelResponse = new Almevan.Connectors.Mirth.UI.YesNoControl();
            this.cboChannelName = new Almevan.Shared.UI.CxComboBox();
            this.txtTemplate = new System.Windows.Forms.TextBox();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.AccessibleName = "tlpMain";
            this.tlpMain.AutoSize = true;
            this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpMain.BackColor = System.Drawing.Color.White;
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 146F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblChannelName, 0, 0);
            this.tlpMain.Controls.Add(this.lblWaitForChannelResponse, 0, 1);
            this.tlpMain.Controls.Add(this.lblTemplate, 0, 2);
            this.tlpMain.Controls.Add(this.yesNoWaitForChannelResponse, 1, 1);
            this.tlpMain.Controls.Add(this.cboChannelName, 1, 0);
            this.tlpMain.Controls.Add(this.txtTemplate, 1, 2);
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(394, 167);
            this.tlpMain.TabIndex = 0;
            // 
            // lblChannelName
            // 
            this.lblChannelName.AccessibleName = "lblChannelName";
            this.lblChannelName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblChannelName.AutoSize = true;
            this.lblChannelName.Location = new System.Drawing.Point(63, 7);
            this.lblChannelName.Name = "lblChannelName";
            this.lblChannelName.Size = new System.Drawing.Size(80, 13);
            this.lblChannelName.TabIndex = 0;
            this.lblChannelName.Text = "Channel Name:";
            // 
            // lblWaitForChannelResponse
            // 
            this.lblWaitForChannelResponse.AccessibleName = "lblWaitForChannelResponse";
            this.lblWaitForChannelResponse.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblWaitForChannelResponse.AutoSize = true;
            this.lblWaitForChannelResponse.Location = new System.Drawing.Point(3, 32);
            this.lblWaitForChannelResponse.Name = "lblWaitForChannelResponse";
            this.lblWaitForChannelResponse.Size = new System.Drawing.Size(140, 13);
            this.lblWaitForChannelResponse.TabIndex = 1;
            this.lblWaitForChannelResponse.Text = "Wait for Channel Response:";
            // 
            // lblTemplate
            // 
            this.lblTemplate.AccessibleName = "lblTemplate";
            this.lblTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Location = new System.Drawing.Point(89, 53);
            this.lblTemplate.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(54, 13);
            this.lblTemplate.TabIndex = 2;
            this.lblTemplate.Text = "Template:";
            // 
            // yesNoWaitForChannelResponse
            // 
            this.yesNoWaitForChannelResponse.AccessibleName = "yesNoWaitForChannelResponse";
            this.yesNoWaitForChannelResponse.AutoSize = true;
            this.yesNoWaitForChannelResponse.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.yesNoWaitForChannelResponse.BackColor = System.Drawing.Color.White;
            this.yesNoWaitForChannelResponse.Location = new System.Drawing.Point(149, 30);
            this.yesNoWaitForChannelResponse.Name = "yesNoWaitForChannelResponse";
            this.yesNoWaitForChannelResponse.Size = new System.Drawing.Size(88, 17);
            this.yesNoWaitForChannelResponse.TabIndex = 3;
            // 
            // cboChannelName
            // 
            this.cboChannelName.AccessibleName = "cboChannelName";
            this.cboChannelName.DisplayMember = "Key";
            this.cboChannelName.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboChannelName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboChannelName.FormattingEnabled = true;
            this.cboChannelName.Location = new System.Drawing.Point(149, 3);
            this.cboChannelName.Name = "cboChannelName";
            this.cboChannelName.Size = new System.Drawing.Size(242, 21);
            this.cboChannelName.TabIndex = 4;
            this.cboChannelName.ValueMember = "Value";
            this.cboChannelName.SelectionChangeCommitted += new System.EventHandler(this.cboChannelName_SelectionChangeCommitted);
            // 
            // txtTemplate
            // 
            this.txtTemplate.AccessibleName = "txtTemplate";
            this.txtTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTemplate.BackColor = System.Drawing.Color.White;
            this.txtTemplate.Location = new System.Drawing.Point(149, 53);
            this.txtTemplate.Multiline = true;
            this.txtTemplate.Name = "txtTemplate";
            this.txtTemplate.Size = new System.Drawing.Size(242, 111);
            this.txtTemplate.TabIndex = 5;
            // 
            // ConnectorChannelWriterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tlpMain);
            this.Name = "ConnectorChannelWriterControl";
            this.Size = new System.Drawing.Size(397, 170);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblChannelName;
        private System.Windows.Forms.Label lblWaitForChannelResponse;
        private System.Windows.Forms.Label lblTemplate;
        private YesNoControl yesNoWaitForChannelResponse;
        /// <summary>
        /// InitializeComponent sets DisplayMember to Key and ValueMember to Value, so the items
        /// shown in this combo box are expected to expose those two properties.
        /// </summary>
        private Almevan.Shared.UI.CxComboBox cboChannelName;
        private System.Windows.Forms.TextBox txtTemplate;
    }
}
