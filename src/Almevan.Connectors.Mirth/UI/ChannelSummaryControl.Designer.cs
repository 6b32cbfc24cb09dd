namespace Almevan.Connectors.Mirth.UI
{
    partial class ChannelSummaryControl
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
            this.lblChannelName = new System.Windows.Forms.Label();
            this.lblSetDataTypes = new System.Windows.Forms.Label();
            this.lblInitialState = new System.Windows.Forms.Label();
            this.lblMessagesSettings = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtChannelName = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lnkSetDataTypes = new System.Windows.Forms.LinkLabel();
            this.cboInitialState = new Almevan.Shared.UI.CxComboBox();
            this.ckEncryptMessages = new Almevan.Shared.UI.CxCheckBox();
            this.ckStoreMessageData = new Almevan.Shared.UI.CxCheckBox();
            this.ckDontStoreFilteredMessages = new Almevan.Shared.UI.CxCheckBox();
            this.ckWithErrorsOnly = new Almevan.Shared.UI.CxCheckBox();
            this.ckEnabled = new Almevan.Shared.UI.CxCheckBox();
            this.ckUseTransactionalEndpoints = new Almevan.Shared.UI.CxCheckBox();
            this.ckSynchronizeChannel = new Almevan.Shared.UI.CxCheckBox();
            this.ckClearGlobalChannelMapOnDeploy = new Almevan.Shared.UI.CxCheckBox();
            this.rbStoreIndefinitely = new Almevan.Shared.UI.CxRadioButton();
            this.rbPruneMessages = new Almevan.Shared.UI.CxRadioButton();
            this.txtPruneMessagesDays = new Almevan.Shared.UI.LabeledTextBoxControl();
            this.SuspendLayout();
            // 
            // lblChannelName
            // 
            this.lblChannelName.AccessibleName = "lblChannelName";
            this.lblChannelName.AutoSize = true;
            this.lblChannelName.Location = new System.Drawing.Point(3, 6);
            this.lblChannelName.Name = "lblChannelName";
            this.lblChannelName.Size = new System.Drawing.Size(80, 13);
            this.lblChannelName.TabIndex = 0;
            this.lblChannelName.Text = "Channel Name:";
            // 
            // lblSetDataTypes
            // 
            this.lblSetDataTypes.AccessibleName = "lblSetDataTypes";
            this.lblSetDataTypes.AutoSize = true;
            this.lblSetDataTypes.Location = new System.Drawing.Point(18, 29);
            this.lblSetDataTypes.Name = "lblSetDataTypes";
            this.lblSetDataTypes.Size = new System.Drawing.Size(65, 13);
            this.lblSetDataTypes.TabIndex = 1;
            this.lblSetDataTypes.Text = "Data Types:";
            // 
            // lblInitialState
            // 
            this.lblInitialState.AccessibleName = "lblInitialState";
            this.lblInitialState.AutoSize = true;
            this.lblInitialState.Location = new System.Drawing.Point(21, 51);
            this.lblInitialState.Name = "lblInitialState";
            this.lblInitialState.Size = new System.Drawing.Size(62, 13);
            this.lblInitialState.TabIndex = 2;
            this.lblInitialState.Text = "Initial State:";
            // 
            // lblMessagesSettings
            // 
            this.lblMessagesSettings.AccessibleName = "lblMessagesSettings";
            this.lblMessagesSettings.AutoSize = true;
            this.lblMessagesSettings.Location = new System.Drawing.Point(25, 76);
            this.lblMessagesSettings.Name = "lblMessagesSettings";
            this.lblMessagesSettings.Size = new System.Drawing.Size(58, 13);
            this.lblMessagesSettings.TabIndex = 3;
            this.lblMessagesSettings.Text = "Messages:";
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleName = "lblDescription";
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(20, 178);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description:";
            // 
            // txtChannelName
            // 
            this.txtChannelName.AccessibleName = "txtChannelName";
            this.txtChannelName.BackColor = System.Drawing.Color.White;
            this.txtChannelName.Location = new System.Drawing.Point(89, 3);
            this.txtChannelName.Name = "txtChannelName";
            this.txtChannelName.Size = new System.Drawing.Size(170, 20);
            this.txtChannelName.TabIndex = 5;
            // 
            // txtDescription
            // 
            this.txtDescription.AccessibleName = "txtDescription";
            this.txtDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtDescription.BackColor = System.Drawing.Color.White;
            this.txtDescription.Location = new System.Drawing.Point(89, 178);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(385, 103);
            this.txtDescription.TabIndex = 6;
            // 
            // lnkSetDataTypes
            // 
            this.lnkSetDataTypes.AccessibleName = "lnkSetDataTypes";
            this.lnkSetDataTypes.AutoSize = true;
            this.lnkSetDataTypes.Location = new System.Drawing.Point(89, 29);
            this.lnkSetDataTypes.Margin = new System.Windows.Forms.Padding(3);
            this.lnkSetDataTypes.Name = "lnkSetDataTypes";
            this.lnkSetDataTypes.Size = new System.Drawing.Size(81, 13);
            this.lnkSetDataTypes.TabIndex = 7;
            this.lnkSetDataTypes.TabStop = true;
            this.lnkSetDataTypes.Text = "Set Data Types";
            // 
            // cboInitialState
            // 
            this.cboInitialState.AccessibleName = "cboInitialState";
            this.cboInitialState.DisplayMember = "Key";
            this.cboInitialState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cboInitialState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboInitialState.FormattingEnabled = true;
            this.cboInitialState.Location = new System.Drawing.Point(89, 48);
            this.cboInitialState.Name = "cboInitialState";
            this.cboInitialState.Size = new System.Drawing.Size(130, 21);
            this.cboInitialState.TabIndex = 8;
            this.cboInitialState.ValueMember = "Value";
            // 
            // ckEncryptMessages
            // 
            this.ckEncryptMessages.AccessibleName = "ckEncryptMessages";
            this.ckEncryptMessages.AutoSize = true;
            this.ckEncryptMessages.Location = new System.Drawing.Point(89, 75);
            this.ckEncryptMessages.Name = "ckEncryptMessages";
            this.ckEncryptMessages.Size = new System.Drawing.Size(170, 17);
            this.ckEncryptMessages.TabIndex = 9;
            this.ckEncryptMessages.Text = "Encrypt messages in database";
            this.ckEncryptMessages.UseVisualStyleBackColor = true;
            // 
            // ckStoreMessageData
            // 
            this.ckStoreMessageData.AccessibleName = "ckStoreMessageData";
            this.ckStoreMessageData.AutoSize = true;
            this.ckStoreMessageData.Location = new System.Drawing.Point(89, 95);
            this.ckStoreMessageData.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ckStoreMessageData.Name = "ckStoreMessageData";
            this.ckStoreMessageData.Size = new System.Drawing.Size(120, 17);
            this.ckStoreMessageData.TabIndex = 10;
            this.ckStoreMessageData.Text = "Store message data";
            this.ckStoreMessageData.UseVisualStyleBackColor = true;
            this.ckStoreMessageData.CheckedChanged += new System.EventHandler(this.ckStoreMessageData_CheckedChanged);
            // 
            // ckDontStoreFilteredMessages
            // 
            this.ckDontStoreFilteredMessages.AccessibleName = "ckDontStoreFilteredMessages";
            this.ckDontStoreFilteredMessages.AutoSize = true;
            this.ckDontStoreFilteredMessages.Location = new System.Drawing.Point(122, 115);
            this.ckDontStoreFilteredMessages.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ckDontStoreFilteredMessages.Name = "ckDontStoreFilteredMessages";
            this.ckDontStoreFilteredMessages.Size = new System.Drawing.Size(168, 17);
            this.ckDontStoreFilteredMessages.TabIndex = 11;
            this.ckDontStoreFilteredMessages.Text = "Do not store filtered messages";
            this.ckDontStoreFilteredMessages.UseVisualStyleBackColor = true;
            // 
            // ckWithErrorsOnly
            // 
            this.ckWithErrorsOnly.AccessibleName = "ckWithErrorsOnly";
            this.ckWithErrorsOnly.AutoSize = true;
            this.ckWithErrorsOnly.Location = new System.Drawing.Point(122, 135);
            this.ckWithErrorsOnly.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ckWithErrorsOnly.Name = "ckWithErrorsOnly";
            this.ckWithErrorsOnly.Size = new System.Drawing.Size(99, 17);
            this.ckWithErrorsOnly.TabIndex = 12;
            this.ckWithErrorsOnly.Text = "With errors only";
            this.ckWithErrorsOnly.UseVisualStyleBackColor = true;
            // 
            // ckEnabled
            // 
            this.ckEnabled.AccessibleName = "ckEnabled";
            this.ckEnabled.AutoSize = true;
            this.ckEnabled.Location = new System.Drawing.Point(280, 5);
            this.ckEnabled.Name = "ckEnabled";
            this.ckEnabled.Size = new System.Drawing.Size(65, 17);
            this.ckEnabled.TabIndex = 13;
            this.ckEnabled.Text = "Enabled";
            this.ckEnabled.UseVisualStyleBackColor = true;
            // 
            // ckUseTransactionalEndpoints
            // 
            this.ckUseTransactionalEndpoints.AccessibleName = "ckUseTransactionalEndpoints";
            this.ckUseTransactionalEndpoints.AutoSize = true;
            this.ckUseTransactionalEndpoints.Location = new System.Drawing.Point(280, 25);
            this.ckUseTransactionalEndpoints.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ckUseTransactionalEndpoints.Name = "ckUseTransactionalEndpoints";
            this.ckUseTransactionalEndpoints.Size = new System.Drawing.Size(157, 17);
            this.ckUseTransactionalEndpoints.TabIndex = 14;
            this.ckUseTransactionalEndpoints.Text = "Use transactional endpoints";
            this.ckUseTransactionalEndpoints.UseVisualStyleBackColor = true;
            // 
            // ckSynchronizeChannel
            // 
            this.ckSynchronizeChannel.AccessibleName = "ckSynchronizeChannel";
            this.ckSynchronizeChannel.AutoSize = true;
            this.ckSynchronizeChannel.Location = new System.Drawing.Point(280, 45);
            this.ckSynchronizeChannel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ckSynchronizeChannel.Name = "ckSynchronizeChannel";
            this.ckSynchronizeChannel.Size = new System.Drawing.Size(125, 17);
            this.ckSynchronizeChannel.TabIndex = 15;
            this.ckSynchronizeChannel.Text = "Synchronize channel";
            this.ckSynchronizeChannel.UseVisualStyleBackColor = true;
            // 
            // ckClearGlobalChannelMapOnDeploy
            // 
            this.ckClearGlobalChannelMapOnDeploy.AccessibleName = "ckClearGlobalChannelMapOnDeploy";
            this.ckClearGlobalChannelMapOnDeploy.AutoSize = true;
            this.ckClearGlobalChannelMapOnDeploy.Location = new System.Drawing.Point(280, 65);
            this.ckClearGlobalChannelMapOnDeploy.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ckClearGlobalChannelMapOnDeploy.Name = "ckClearGlobalChannelMapOnDeploy";
            this.ckClearGlobalChannelMapOnDeploy.Size = new System.Drawing.Size(194, 17);
            this.ckClearGlobalChannelMapOnDeploy.TabIndex = 16;
            this.ckClearGlobalChannelMapOnDeploy.Text = "Clear global channel map on deploy";
            this.ckClearGlobalChannelMapOnDeploy.UseVisualStyleBackColor = true;
            // 
            // rbStoreIndefinitely
            // 
            this.rbStoreIndefinitely.AccessibleName = "rbStoreIndefinitely";
            this.rbStoreIndefinitely.AutoSize = true;
            this.rbStoreIndefinitely.Location = new System.Drawing.Point(122, 155);
            this.rbStoreIndefinitely.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.rbStoreIndefinitely.Name = "rbStoreIndefinitely";
            this.rbStoreIndefinitely.Size = new System.Drawing.Size(102, 17);
            this.rbStoreIndefinitely.TabIndex = 17;
            this.rbStoreIndefinitely.TabStop = true;
            this.rbStoreIndefinitely.Text = "Store indefinitely";
            this.rbStoreIndefinitely.UseVisualStyleBackColor = true;
            // 
            // rbPruneMessages
            // 
            this.rbPruneMessages.AccessibleName = "rbPruneMessages";
            this.rbPruneMessages.AutoSize = true;
            this.rbPruneMessages.Location = new System.Drawing.Point(230, 155);
            this.rbPruneMessages.Name = "rbPruneMessages";
            this.rbPruneMessages.Size = new System.Drawing.Size(127, 17);
            this.rbPruneMessages.TabIndex = 18;
            this.rbPruneMessages.TabStop = true;
            this.rbPruneMessages.Text = "Prune messages after";
            this.rbPruneMessages.UseVisualStyleBackColor = true;
            // 
            // txtPruneMessagesDays
            // 
            this.txtPruneMessagesDays.AccessibleName = "txtPruneMessagesDays";
            this.txtPruneMessagesDays.BackColor = System.Drawing.Color.White;
            this.txtPruneMessagesDays.Location = new System.Drawing.Point(359, 150);
            this.txtPruneMessagesDays.Name = "txtPruneMessagesDays";
            this.txtPruneMessagesDays.PrefixLabel = "";
            this.txtPruneMessagesDays.ReadOnly = false;
            this.txtPruneMessagesDays.Size = new System.Drawing.Size(79, 26);
            this.txtPruneMessagesDays.SuffixLabel = "day(s)";
            this.txtPruneMessagesDays.TabIndex = 19;
            this.txtPruneMessagesDays.Value = "";
            this.txtPruneMessagesDays.Enter += new System.EventHandler(this.lblPruneMessagesDays_Enter);
            // 
            // ChannelSummaryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.txtPruneMessagesDays);
            this.Controls.Add(this.rbPruneMessages);
            this.Controls.Add(this.rbStoreIndefinitely);
            this.Controls.Add(this.ckClearGlobalChannelMapOnDeploy);
            this.Controls.Add(this.ckSynchronizeChannel);
            this.Controls.Add(this.ckUseTransactionalEndpoints);
            this.Controls.Add(this.ckEnabled);
            this.Controls.Add(this.ckWithErrorsOnly);
            this.Controls.Add(this.ckDontStoreFilteredMessages);
            this.Controls.Add(this.ckStoreMessageData);
            this.Controls.Add(this.ckEncryptMessages);
            this.Controls.Add(this.cboInitialState);
            this.Controls.Add(this.lnkSetDataTypes);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtChannelName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblMessagesSettings);
            this.Controls.Add(this.lblInitialState);
            this.Controls.Add(this.lblSetDataTypes);
            this.Controls.Add(this.lblChannelName);
            this.Name = "ChannelSummaryControl";
            this.Size = new System.Drawing.Size(477, 284);
            this.Load += new System.EventHandler(this.ChannelSummaryControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblChannelName;
        private System.Windows.Forms.Label lblSetDataTypes;
        private System.Windows.Forms.Label lblInitialState;
        private System.Windows.Forms.Label lblMessagesSettings;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtChannelName;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.LinkLabel lnkSetDataTypes;
        private Almevan.Shared.UI.CxComboBox cboInitialState;
        private Almevan.Shared.UI.CxCheckBox ckEncryptMessages;
        private Almevan.Shared.UI.CxCheckBox ckStoreMessageData;
        private Almevan.Shared.UI.CxCheckBox ckDontStoreFilteredMessages;
        private Almevan.Shared.UI.CxCheckBox ckWithErrorsOnly;
        private Almevan.Shared.UI.CxCheckBox ckEnabled;
        private Almevan.Shared.UI.CxCheckBox ckUseTransactionalEndpoints;
        private Almevan.Shared.UI.CxCheckBox ckSynchronizeChannel;
        private Almevan.Shared.UI.CxCheckBox ckClearGlobalChannelMapOnDeploy;
        private Almevan.Shared.UI.CxRadioButton rbStoreIndefinitely;
        private Almevan.Shared.UI.CxRadioButton rbPruneMessages;
        private Almevan.Shared.UI.LabeledTextBoxControl txtPruneMessagesDays;
    }
}
