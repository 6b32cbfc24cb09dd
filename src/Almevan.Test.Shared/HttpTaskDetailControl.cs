/*
 * A WinForms user control edits an HTTP web-service task. It shows a URL text box, a host-and-port
 * label and two grids, for headers and for parameters, all bound to a WebServiceTaskDetailModel.
 * The grid button events are not handled here: each handler forwards them to the
 * WebServiceTaskDetailControl passed to the constructor. Assigning WebServiceTaskDetail clears
 * every existing binding and then rebinds to the new model. Dispose detaches grid handlers and
 * clears the bindings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared.Presentation;

using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
    public class HttpTaskDetailControl : UserControl
    {
        /// <summary>
        /// Receives every forwarded grid event. The constructor stores it without a null check, so
        /// a null parent fails only when a handler first runs.
        /// </summary>
        private WebServiceTaskDetailControl _parent;
        private WebServiceTaskDetailModel _webServiceTaskDetail;

        public HttpTaskDetailControl(WebServiceTaskDetailControl parent)
        {
            _parent = parent;
            InitializeComponent();
        }
        #region Event Handlers

        #region grdHeaders

        private void grdHeaders_AddClick(object sender, EventArgs e)
        {
            _parent.OnAddHeader_Clicked(EventArgs.Empty);
        }

        private void grdHeaders_DeleteAll_Clicked(object sender, EventArgs e)
        {
            _parent.OnDeleteHeaders_Clicked(EventArgs.Empty);
        }

        private void grdHeaders_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // A click with no row, or a bound item that is not a WebServiceHeaderEntryModel, still
            // calls the parent, but with a null payload.
            WebServiceHeaderEntryModel deletedHeaderEntry = e.Row != null ? e.Row.DataBoundItem as WebServiceHeaderEntryModel : null;
            _parent.OnDeleteHeader_Clicked(new ObjectEventArgs<WebServiceHeaderEntryModel>(deletedHeaderEntry));
        }
        #endregion grdHeaders

        #region grdParameters

        private void grdParameters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            // The parent gets the grid's own args object rather than a new one, so anything it
            // sets on it stays on the object the grid raised.
            _parent.OnParameters_Actions_Needed(e);
        }

        private void grdParameters_DeleteAll_Clicked(object sender, EventArgs e)
        {
            _parent.OnDeleteAllParameters_Clicked(EventArgs.Empty);
        }
        #endregion grdParameters
        #endregion Event Handlers

        #region Properties
        public WebServiceTaskDetailModel WebServiceTaskDetail
        {
            get { return _webServiceTaskDetail; }
            set
            {
                _webServiceTaskDetail = value;
                // Rebinding runs on every assignment, including re-assigning the same instance or
                // assigning null.
                ResetWebServiceTaskDetailBindings();
            }
        }
        #endregion Properties

        #region Methods
        private void ClearWebServiceTaskDetailBindings()
        {
            txtUrlService.DataBindings.Clear();
            lblUrlHostNameAndPort.DataBindings.Clear();
            grdHeaders.DataSource = null;
            grdParameters.DataSource = null;
        }

        private void ResetWebServiceTaskDetailBindings()
        {
            // Clearing first is required because adding a second binding for the same control
            // property throws an ArgumentException in WinForms.
            ClearWebServiceTaskDetailBindings();
            if (WebServiceTaskDetail != null)
            {
                // With OnValidation, an edited URL reaches the model only when the text box
                // validates. The label uses Never, so it only displays HostNameAndPort and never
                // writes back.
                txtUrlService.DataBindings.Add("Text", WebServiceTaskDetail, "Uri", false, DataSourceUpdateMode.OnValidation);
                lblUrlHostNameAndPort.DataBindings.Add("Text", WebServiceTaskDetail, "HostNameAndPort", false, DataSourceUpdateMode.Never);
                // A fresh BindingSource is created for each model. With a null model, both grids
                // keep a null DataSource and show no rows.
                grdHeaders.DataSource = new BindingSource { DataSource = WebServiceTaskDetail.Headers };
                grdParameters.DataSource = new BindingSource { DataSource = WebServiceTaskDetail.Parameters };
            }
        }
 
       #endregion Methods

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                grdHeaders.AddClick -= grdHeaders_AddClick;
                grdHeaders.DeleteAll_Clicked -= grdHeaders_DeleteAll_Clicked;
                grdHeaders.DeleteClick -= grdHeaders_DeleteClick;

                grdParameters.DeleteAll_Clicked -= grdParameters_DeleteAll_Clicked;

                // Drops the bindings so the child controls stop referencing the current model.
                ClearWebServiceTaskDetailBindings();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private TableLayoutPanel tlpMain;
        private Label lblUrl;
        private CxGridView grdHeaders;
        private CxGridView grdParameters;
        private Label lblHeader;
        private Label lblParameters;
        private TableLayoutPanel tlpUrl;
        private Label lblUrlHostNameAndPort;
        private TextBox txtUrlService;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblParameters = new System.Windows.Forms.Label();
            this.lblUrl = new System.Windows.Forms.Label();
            this.grdHeaders = new Almevan.Shared.UI.CxGridView();
            this.grdParameters = new Almevan.Shared.UI.CxGridView();
            this.lblHeader = new System.Windows.Forms.Label();
            this.tlpUrl = new System.Windows.Forms.TableLayoutPanel();
            this.txtUrlService = new System.Windows.Forms.TextBox();
            this.lblUrlHostNameAndPort = new System.Windows.Forms.Label();
            this.tlpMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters.MasterTemplate)).BeginInit();
            this.tlpUrl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblParameters, 0, 2);
            this.tlpMain.Controls.Add(this.lblUrl, 0, 0);
            this.tlpMain.Controls.Add(this.grdHeaders, 1, 1);
            this.tlpMain.Controls.Add(this.grdParameters, 1, 2);
            this.tlpMain.Controls.Add(this.lblHeader, 0, 1);
            this.tlpMain.Controls.Add(this.tlpUrl, 1, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Size = new System.Drawing.Size(700, 400);
            this.tlpMain.TabIndex = 0;
            // 
            // lblParameters
            // 
            this.lblParameters.AccessibleName = "lblParameters";
            this.lblParameters.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblParameters.AutoSize = true;
            this.lblParameters.Location = new System.Drawing.Point(29, 221);
            this.lblParameters.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(63, 13);
            this.lblParameters.TabIndex = 62;
            this.lblParameters.Text = "Parameters:";
            // 
            // lblUrl
            // 
            this.lblUrl.AccessibleName = "lblUrl";
            this.lblUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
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
            this.grdHeaders.Location = new System.Drawing.Point(98, 35);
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
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "HEADER";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.Width = 204;
            gridViewTextBoxColumn2.FieldName = "Value";
            gridViewTextBoxColumn2.HeaderText = "VALUE";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.Name = "Value";
            gridViewTextBoxColumn2.Width = 366;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 30;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdHeaders.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewTextBoxColumn2,
            customDeleteColumn1});
            this.grdHeaders.MasterTemplate.EnableGrouping = false;
            this.grdHeaders.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdHeaders.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdHeaders.Name = "grdHeaders";
            this.grdHeaders.ShowHeaderCellButtons = true;
            this.grdHeaders.Size = new System.Drawing.Size(599, 178);
            this.grdHeaders.TabIndex = 59;
            this.grdHeaders.Text = "cxGridView1";
            this.grdHeaders.ThemeName = "AlmevanTheme";
            this.grdHeaders.AddClick += new System.EventHandler<System.EventArgs>(this.grdHeaders_AddClick);
            this.grdHeaders.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdHeaders_DeleteClick);
            this.grdHeaders.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdHeaders_DeleteAll_Clicked);
            // 
            // grdParameters
            // 
            this.grdParameters.AccessibleName = "grdParameters";
            this.grdParameters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdParameters.AddRowOnAddClick = true;
            this.grdParameters.AllowUserToAddRows = true;
            this.grdParameters.AllowUserToDeleteRows = true;
            this.grdParameters.BackColor = System.Drawing.Color.White;
            this.grdParameters.DeleteRowOnDeleteClick = true;
            this.grdParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdParameters.DrawBorders = true;
            this.grdParameters.Location = new System.Drawing.Point(98, 219);
            // 
            // 
            // 
            this.grdParameters.MasterTemplate.AllowAddNewRow = false;
            this.grdParameters.MasterTemplate.AllowCellContextMenu = false;
            this.grdParameters.MasterTemplate.AllowColumnChooser = false;
            this.grdParameters.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.grdParameters.MasterTemplate.AllowColumnReorder = false;
            this.grdParameters.MasterTemplate.AllowDeleteRow = false;
            this.grdParameters.MasterTemplate.AllowDragToGroup = false;
            this.grdParameters.MasterTemplate.AllowRowResize = false;
            this.grdParameters.MasterTemplate.AutoGenerateColumns = false;
            this.grdParameters.MasterTemplate.AutoSizeColumnsMode = Telerik.WinControls.UI.GridViewAutoSizeColumnsMode.Fill;
            gridViewTextBoxColumn3.FieldName = "Key";
            gridViewTextBoxColumn3.HeaderText = "NAME";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.Name = "Key";
            gridViewTextBoxColumn3.Width = 196;
            gridViewTextBoxColumn4.FieldName = "Value";
            gridViewTextBoxColumn4.HeaderText = "VALUE";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.Name = "Value";
            gridViewTextBoxColumn4.Width = 370;
            customDeleteColumn2.AllowResize = false;
            customDeleteColumn2.AllowSort = false;
            customDeleteColumn2.HeaderText = "";
            customDeleteColumn2.MaxWidth = 34;
            customDeleteColumn2.MinWidth = 34;
            customDeleteColumn2.Name = "Delete";
            customDeleteColumn2.Width = 34;
            this.grdParameters.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn3,
            gridViewTextBoxColumn4,
            customDeleteColumn2});
            this.grdParameters.MasterTemplate.EnableGrouping = false;
            this.grdParameters.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdParameters.Name = "grdParameters";
            this.grdParameters.Size = new System.Drawing.Size(599, 178);
            this.grdParameters.TabIndex = 60;
            this.grdParameters.ThemeName = "AlmevanTheme";
            this.grdParameters.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdParameters_Actions_Needed);
            this.grdParameters.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdParameters_DeleteAll_Clicked);
            // 
            // lblHeader
            // 
            this.lblHeader.AccessibleName = "lblHeader";
            this.lblHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.lblHeader.AutoSize = true;
            this.lblHeader.Location = new System.Drawing.Point(42, 37);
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
            // HttpTaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "HttpTaskDetailControl";
            this.Size = new System.Drawing.Size(700, 400);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters)).EndInit();
            this.tlpUrl.ResumeLayout(false);
            this.tlpUrl.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
