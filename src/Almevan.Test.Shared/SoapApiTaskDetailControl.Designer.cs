namespace Almevan.Test.Shared
{
    partial class SoapApiTaskDetailControl
    {
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn colName = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn colValue = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn colDelete = new Almevan.Shared.UI.CustomDeleteColumn();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.txtRequest = new Almevan.Shared.UI.CxRichTextBox();
            this.lblParameters = new System.Windows.Forms.Label();
            this.lblUrl = new System.Windows.Forms.Label();
            this.grdHeaders = new Almevan.Shared.UI.CxGridView();
            this.lblHeader = new System.Windows.Forms.Label();
            this.tlpUrl = new System.Windows.Forms.TableLayoutPanel();
            this.txtUrlService = new System.Windows.Forms.TextBox();
            this.lblUrlHostNameAndPort = new System.Windows.Forms.Label();
            this.lblSoapAction = new System.Windows.Forms.Label();
            this.panSoapAction = new System.Windows.Forms.Panel();
            this.btnSoapActionRefresh = new Almevan.Shared.UI.CommonActionButton();
            this.cboSoapAction = new System.Windows.Forms.ComboBox();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders.MasterTemplate)).BeginInit();
            this.tlpUrl.SuspendLayout();
            this.panSoapAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSoapActionRefresh)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.txtRequest, 1, 3);
            this.tlpMain.Controls.Add(this.lblParameters, 0, 3);
            this.tlpMain.Controls.Add(this.lblUrl, 0, 0);
            this.tlpMain.Controls.Add(this.grdHeaders, 1, 2);
            this.tlpMain.Controls.Add(this.lblHeader, 0, 2);
            this.tlpMain.Controls.Add(this.tlpUrl, 1, 0);
            this.tlpMain.Controls.Add(this.lblSoapAction, 0, 1);
            this.tlpMain.Controls.Add(this.panSoapAction, 1, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 4;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tlpMain.Size = new System.Drawing.Size(700, 400);
            this.tlpMain.TabIndex = 1;
            // 
            // txtRequest
            // 
            this.txtRequest.AccessibleName = "txtRequest";
            this.txtRequest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRequest.Location = new System.Drawing.Point(98, 164);
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.Size = new System.Drawing.Size(599, 233);
            this.txtRequest.TabIndex = 66;
            this.txtRequest.Text = "";
            this.txtRequest.WordWrap = false;
            this.txtRequest.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtRequest_Actions_Needed);
            // 
            // lblParameters
            // 
            this.lblParameters.AccessibleName = "lblRequest";
            this.lblParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblParameters.AutoSize = true;
            this.lblParameters.Location = new System.Drawing.Point(5, 166);
            this.lblParameters.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(87, 13);
            this.lblParameters.TabIndex = 62;
            this.lblParameters.Text = "SOAP Envelope:";
            // 
            // lblUrl
            // 
            this.lblUrl.AccessibleName = "lblUrl";
            this.lblUrl.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new System.Drawing.Point(60, 9);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new System.Drawing.Size(32, 13);
            this.lblUrl.TabIndex = 47;
            this.lblUrl.Text = "URL:";
            // 
            // grdHeaders
            // 
            this.grdHeaders.AccessibleName = "grdHeaders";
            this.grdHeaders.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdHeaders.AllowUserToAddRows = true;
            this.grdHeaders.AllowUserToDeleteRows = true;
            this.grdHeaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdHeaders.DrawBorders = true;
            this.grdHeaders.Location = new System.Drawing.Point(98, 62);
            // 
            // 
            // 
            this.grdHeaders.MasterTemplate.AllowAddNewRow = false;
            this.grdHeaders.MasterTemplate.AllowCellContextMenu = false;
            this.grdHeaders.MasterTemplate.AllowColumnChooser = false;
            this.grdHeaders.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdHeaders.MasterTemplate.AllowColumnReorder = false;
            this.grdHeaders.MasterTemplate.AllowDeleteRow = false;
            this.grdHeaders.MasterTemplate.AllowDragToGroup = false;
            this.grdHeaders.MasterTemplate.AllowRowResize = false;
            this.grdHeaders.MasterTemplate.AutoGenerateColumns = false;
            this.grdHeaders.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            colName.FieldName = "Name";
            colName.HeaderText = "HEADER";
            colName.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            colName.Name = "Name";
            colName.Width = 204;
            colValue.FieldName = "Value";
            colValue.HeaderText = "VALUE";
            colValue.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            colValue.Name = "Value";
            colValue.Width = 366;
            colDelete.AllowResize = false;
            colDelete.AllowSort = false;
            colDelete.HeaderText = "";
            colDelete.MaxWidth = 30;
            colDelete.MinWidth = 30;
            colDelete.Name = "Delete";
            colDelete.Width = 30;
            this.grdHeaders.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            colName,
            colValue,
            colDelete});
            this.grdHeaders.MasterTemplate.EnableGrouping = false;
            this.grdHeaders.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdHeaders.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdHeaders.Name = "grdHeaders";
            this.grdHeaders.ShowHeaderCellButtons = true;
            this.grdHeaders.Size = new System.Drawing.Size(599, 96);
            this.grdHeaders.TabIndex = 59;
            this.grdHeaders.Text = "cxGridView1";
            this.grdHeaders.ThemeName = "AlmevanTheme";
            this.grdHeaders.AddClick += new System.EventHandler<System.EventArgs>(this.grdHeaders_AddClick);
            this.grdHeaders.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdHeaders_DeleteClick);
            this.grdHeaders.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdHeaders_DeleteAll_Clicked);
            // 
            // lblHeader
            // 
            this.lblHeader.AccessibleName = "lblHeader";
            this.lblHeader.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(42, 64);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(50, 13);
            this.lblHeader.TabIndex = 61;
            this.lblHeader.Text = "Headers:";
            // 
            // tlpUrl
            // 
            this.tlpUrl.AutoSize = true;
            this.tlpUrl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpUrl.ColumnCount = 2;
            this.tlpUrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpUrl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUrl.Controls.Add(this.txtUrlService, 0, 0);
            this.tlpUrl.Controls.Add(this.lblUrlHostNameAndPort, 0, 0);
            this.tlpUrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpUrl.Location = new System.Drawing.Point(98, 3);
            this.tlpUrl.Name = "tlpUrl";
            this.tlpUrl.RowCount = 1;
            this.tlpUrl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpUrl.Size = new System.Drawing.Size(599, 26);
            this.tlpUrl.TabIndex = 63;
            // 
            // txtUrlService
            // 
            this.txtUrlService.AccessibleName = "txtUrlService";
            this.txtUrlService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUrlService.Location = new System.Drawing.Point(115, 3);
            this.txtUrlService.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.txtUrlService.Name = "txtUrlService";
            this.txtUrlService.Size = new System.Drawing.Size(481, 20);
            this.txtUrlService.TabIndex = 6;
            this.txtUrlService.Text = "MyService.svc?wsdl";
            // 
            // lblUrlHostNameAndPort
            // 
            this.lblUrlHostNameAndPort.AccessibleName = "lblUrlHostNameAndPort";
            this.lblUrlHostNameAndPort.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblUrlHostNameAndPort.AutoSize = true;
            this.lblUrlHostNameAndPort.Location = new System.Drawing.Point(3, 6);
            this.lblUrlHostNameAndPort.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.lblUrlHostNameAndPort.Name = "lblUrlHostNameAndPort";
            this.lblUrlHostNameAndPort.Size = new System.Drawing.Size(112, 13);
            this.lblUrlHostNameAndPort.TabIndex = 2;
            this.lblUrlHostNameAndPort.Text = "http://localhost:8084/";
            // 
            // lblSoapAction
            // 
            this.lblSoapAction.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSoapAction.AutoSize = true;
            this.lblSoapAction.Location = new System.Drawing.Point(20, 39);
            this.lblSoapAction.Name = "lblSoapAction";
            this.lblSoapAction.Size = new System.Drawing.Size(72, 13);
            this.lblSoapAction.TabIndex = 64;
            this.lblSoapAction.Text = "SOAP Action:";
            // 
            // panSoapAction
            // 
            this.panSoapAction.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panSoapAction.Controls.Add(this.btnSoapActionRefresh);
            this.panSoapAction.Controls.Add(this.cboSoapAction);
            this.panSoapAction.Location = new System.Drawing.Point(95, 32);
            this.panSoapAction.Margin = new System.Windows.Forms.Padding(0);
            this.panSoapAction.Name = "panSoapAction";
            this.panSoapAction.Size = new System.Drawing.Size(605, 27);
            this.panSoapAction.TabIndex = 67;
            // 
            // btnSoapActionRefresh
            // 
            this.btnSoapActionRefresh.AccessibleName = "btnSoapActionRefresh";
            this.btnSoapActionRefresh.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Refresh;
            this.btnSoapActionRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSoapActionRefresh.Location = new System.Drawing.Point(577, 3);
            this.btnSoapActionRefresh.Name = "btnSoapActionRefresh";
            this.btnSoapActionRefresh.Padding = new System.Windows.Forms.Padding(3);
            this.btnSoapActionRefresh.Size = new System.Drawing.Size(22, 22);
            this.btnSoapActionRefresh.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnSoapActionRefresh.TabIndex = 4;
            this.btnSoapActionRefresh.TabStop = false;
            this.btnSoapActionRefresh.ToolTipDuration = 1500;
            this.btnSoapActionRefresh.Click += new System.EventHandler(this.btnSoapActionRefresh_Click);
            // 
            // cboSoapAction
            // 
            this.cboSoapAction.AccessibleName = "cboSoapAction";
            this.cboSoapAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSoapAction.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cboSoapAction.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cboSoapAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.cboSoapAction.FormattingEnabled = true;
            this.cboSoapAction.Location = new System.Drawing.Point(3, 3);
            this.cboSoapAction.Name = "cboSoapAction";
            this.cboSoapAction.Size = new System.Drawing.Size(568, 21);
            this.cboSoapAction.TabIndex = 3;
            // 
            // SoapApiTaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "SoapApiTaskDetailControl";
            this.Size = new System.Drawing.Size(700, 400);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders)).EndInit();
            this.tlpUrl.ResumeLayout(false);
            this.tlpUrl.PerformLayout();
            this.panSoapAction.ResumeLayout(false);
            this.panSoapAction.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSoapActionRefresh)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.Label lblUrl;
        private Almevan.Shared.UI.CxGridView grdHeaders;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.TableLayoutPanel tlpUrl;
        private System.Windows.Forms.TextBox txtUrlService;
        private System.Windows.Forms.Label lblUrlHostNameAndPort;
        private System.Windows.Forms.Label lblSoapAction;
        private Almevan.Shared.UI.CxRichTextBox txtRequest;
        private System.Windows.Forms.Panel panSoapAction;
        private System.Windows.Forms.ComboBox cboSoapAction;
        private Almevan.Shared.UI.CommonActionButton btnSoapActionRefresh;
    }
}
