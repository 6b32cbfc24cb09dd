/*
 * A Windows Forms control for editing a REST request: an HTTP verb picker, a URL box, a read-only
 * request summary, grids for headers and query parameters, and a body editor. Assigning
 * WebServiceTaskDetail clears every binding and then rebinds each editor to the new model, so a
 * null model leaves the editors unbound. Grid add and delete clicks, plus the action requests from
 * the parameters grid and the body editor, are not handled here but passed on to the owning
 * WebServiceTaskDetailControl. Clicking the summary or its copy icon puts the summary text on the
 * clipboard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Test.Shared.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls.UI;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared
{
    public class RestApiTaskDetailControl : UserControl
    {
        #region Private Variables

        /// <summary>
        /// Owning control that receives every forwarded grid and editor event; it is not
        /// null-checked before use.
        /// </summary>
        private WebServiceTaskDetailControl _parent;
        private WebServiceTaskDetailModel _webServiceTaskDetail;
        #endregion

        #region Constructor

        public RestApiTaskDetailControl(WebServiceTaskDetailControl parent)
        {
            _parent = parent;

            InitializeComponent();

            // Must run after InitializeComponent, because it fills cboVerbs, which only exists
            // after that call.
            InitializeDisplay();
        }

        #endregion

        #region Event Handlers
        private void lblRequestDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing the clicked control's own location anchors the "Copied" tooltip at that
                // control.
                CopyRequestToClipboard(lblRequestDetails.Location);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void pbCopy_Click(object sender, EventArgs e)
        {
            try
            {
                CopyRequestToClipboard(pbCopy.Location);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        #region Grid Event Handlers

        #region Header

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
            // A delete click can arrive without a row, or for a row whose bound item is not a
            // header entry; the parent then receives null inside the event args.
            WebServiceHeaderEntryModel wsHeaderEntry =
                e.Row != null ? e.Row.DataBoundItem as WebServiceHeaderEntryModel : null;
            _parent.OnDeleteHeader_Clicked(new ObjectEventArgs<WebServiceHeaderEntryModel>(wsHeaderEntry));
        }

        #endregion

        #region Query Parameter

        /// <summary>
        /// The parameters grid is the only one wired to Actions_Needed; the headers grid has no
        /// such handler.
        /// </summary>
        private void grdParameters_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            this._parent.OnParameters_Actions_Needed(e);
        }

        private void grdParameters_AddClick(object sender, EventArgs e)
        {
            this._parent.OnAddParameter_Clicked(EventArgs.Empty);
        }

        private void grdParameters_DeleteAll_Clicked(object sender, EventArgs e)
        {
            this._parent.OnDeleteAllParameters_Clicked(EventArgs.Empty);
        }

        #endregion

        #region Request

        private void txtRequest_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            this._parent.OnRequest_Actions_Needed(e);
        }

        #endregion
        #endregion

        #region Data Binding
        public WebServiceTaskDetailModel WebServiceTaskDetail
        {
            get { return _webServiceTaskDetail; }
            set
            {
                _webServiceTaskDetail = value;
                // Rebinding on every assignment, even to the same instance, keeps the editors from
                // staying attached to a previous model.
                ResetWebServiceTaskDetailBindings();
            }
        }

        #endregion

        #region Private Methods
        private void InitializeDisplay()
        {
            cboVerbs.DisplayMember = "Key";
            cboVerbs.ValueMember = "Value";
            // DisplayMember and ValueMember are set before DataSource, so the combo shows each Key
            // and returns its Value; the HttpMethod binding later works against these values.
            cboVerbs.DataSource = RestVerbTypeUtil.GetKVPs();
        }

        private void ClearWebServiceTaskDetailBindings()
        {
            {
                cboVerbs.DataBindings.Clear();
                txtUrlService.DataBindings.Clear();
                lblRequestDetails.DataBindings.Clear();
                // A grid's DataSource is assigned directly rather than through DataBindings, so it
                // is cleared by setting it to null.
                grdHeaders.DataSource = null;
                grdParameters.DataSource = null;
                txtRequest.DataBindings.Clear();
            }
        }
        private void ResetWebServiceTaskDetailBindings()
        {
            // Clearing first is required because adding a second binding for the same property,
            // such as "Text", throws in Windows Forms.
            ClearWebServiceTaskDetailBindings();

            if (WebServiceTaskDetail != null)
            {
                // OnPropertyChanged writes a new verb to the model as soon as the selection
                // changes, while the text boxes write only when they validate. The summary label
                // uses Never, so it only reflects the model.
                cboVerbs.DataBindings.Add("SelectedValue", WebServiceTaskDetail, "HttpMethod", false, DataSourceUpdateMode.OnPropertyChanged);
                txtUrlService.DataBindings.Add("Text", WebServiceTaskDetail, "Uri", false, DataSourceUpdateMode.OnValidation);
                lblRequestDetails.DataBindings.Add("Text", WebServiceTaskDetail, "RestRequestDetails", false, DataSourceUpdateMode.Never);
                // A new BindingSource is made on each rebind, so the grids never share a currency
                // position with an earlier model.
                grdHeaders.DataSource = new BindingSource { DataSource = WebServiceTaskDetail.Headers };
                grdParameters.DataSource = new BindingSource { DataSource = WebServiceTaskDetail.Parameters };
                this.txtRequest.DataBindings.Add("Text", WebServiceTaskDetail, "Request", false, DataSourceUpdateMode.OnValidation);
            }
        }

        private void CopyRequestToClipboard(Point position)
        {
            // An empty label makes Clipboard.SetText throw; both click handlers catch that
            // exception and log it.
            Clipboard.SetText(lblRequestDetails.Text);
            // Both clickable controls sit inside panRequestDetails, so their Location values are
            // already in that panel's coordinates. The tooltip stays up for 1000 ms.
            toolTip.Show("Copied", panRequestDetails, position, 1000);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing the handlers and clearing the bindings releases this control's
                // links to its children and to the bound model before they are disposed.
                lblRequestDetails.Click -= lblRequestDetails_Click;
                pbCopy.Click -= pbCopy_Click;
                grdHeaders.AddClick -= grdHeaders_AddClick;
                grdHeaders.DeleteAll_Clicked -= grdHeaders_DeleteAll_Clicked;
                grdHeaders.DeleteClick -= grdHeaders_DeleteClick;
                grdParameters.Actions_Needed -= grdParameters_Actions_Needed;
                grdParameters.AddClick -= grdParameters_AddClick;
                grdParameters.DeleteAll_Clicked -= grdParameters_DeleteAll_Clicked;
                this.txtRequest.Actions_Needed -= txtRequest_Actions_Needed;

                ClearWebServiceTaskDetailBindings();
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Element Declarations

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblRequest;
        private System.Windows.Forms.Panel panVerbAndEndpoint;
        private System.Windows.Forms.TextBox txtUrlService;
        private System.Windows.Forms.ComboBox cboVerbs;
        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.TabPage tabPageHeaders;
        private Almevan.Shared.UI.TabPage tabPageParameters;
        private Almevan.Shared.UI.TabPage tabPageBody;
        private Almevan.Shared.UI.CxGridView grdHeaders;
        private Almevan.Shared.UI.CxGridView grdParameters;
        private Almevan.Shared.UI.CxRichTextBox txtRequest;
        private System.Windows.Forms.Panel panRequestDetails;
        private Almevan.Shared.UI.PictureBox pbCopy;
        private System.Windows.Forms.Label lblRequestDetails;
        private System.Windows.Forms.ToolTip toolTip;

        #endregion

        #region Method InitializeComponent
        /// <summary>
        /// Builds the layout as a three-row table. The request label and the verb/URL panel share
        /// row 0; the summary panel is in row 1 and the tab control in row 2, both in column 1. The
        /// two grids use fixed columns (AutoGenerateColumns is off) whose FieldName values must
        /// match the model's properties.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn1 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn1 = new Almevan.Shared.UI.CustomDeleteColumn();
            Almevan.Shared.UI.CustomCheckBoxColumn customCheckBoxColumn2 = new Almevan.Shared.UI.CustomCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn6 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Almevan.Shared.UI.CustomDeleteColumn customDeleteColumn2 = new Almevan.Shared.UI.CustomDeleteColumn();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RestApiTaskDetailControl));
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblRequest = new System.Windows.Forms.Label();
            this.panVerbAndEndpoint = new System.Windows.Forms.Panel();
            this.txtUrlService = new System.Windows.Forms.TextBox();
            this.cboVerbs = new System.Windows.Forms.ComboBox();
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageHeaders = new Almevan.Shared.UI.TabPage();
            this.grdHeaders = new Almevan.Shared.UI.CxGridView();
            this.tabPageParameters = new Almevan.Shared.UI.TabPage();
            this.grdParameters = new Almevan.Shared.UI.CxGridView();
            this.tabPageBody = new Almevan.Shared.UI.TabPage();
            this.txtRequest = new Almevan.Shared.UI.CxRichTextBox();
            this.panRequestDetails = new System.Windows.Forms.Panel();
            this.pbCopy = new Almevan.Shared.UI.PictureBox(this.components);
            this.lblRequestDetails = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain.SuspendLayout();
            this.panVerbAndEndpoint.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageHeaders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders.MasterTemplate)).BeginInit();
            this.tabPageParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters.MasterTemplate)).BeginInit();
            this.tabPageBody.SuspendLayout();
            this.panRequestDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbCopy)).BeginInit();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblRequest, 0, 0);
            this.tlpMain.Controls.Add(this.panVerbAndEndpoint, 1, 0);
            this.tlpMain.Controls.Add(this.tabControl, 1, 2);
            this.tlpMain.Controls.Add(this.panRequestDetails, 1, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(700, 400);
            this.tlpMain.TabIndex = 0;
            // 
            // lblRequest
            // 
            this.lblRequest.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRequest.AutoSize = true;
            this.lblRequest.Location = new System.Drawing.Point(42, 7);
            this.lblRequest.Name = "lblRequest";
            this.lblRequest.Size = new System.Drawing.Size(50, 13);
            this.lblRequest.TabIndex = 0;
            this.lblRequest.Text = "Request:";
            // 
            // panVerbAndEndpoint
            // 
            this.panVerbAndEndpoint.Controls.Add(this.txtUrlService);
            this.panVerbAndEndpoint.Controls.Add(this.cboVerbs);
            this.panVerbAndEndpoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panVerbAndEndpoint.Location = new System.Drawing.Point(95, 0);
            this.panVerbAndEndpoint.Margin = new System.Windows.Forms.Padding(0);
            this.panVerbAndEndpoint.Name = "panVerbAndEndpoint";
            this.panVerbAndEndpoint.Size = new System.Drawing.Size(605, 27);
            this.panVerbAndEndpoint.TabIndex = 1;
            // 
            // txtUrlService
            // 
            this.txtUrlService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.txtUrlService.Location = new System.Drawing.Point(109, 4);
            this.txtUrlService.Name = "txtUrlService";
            this.txtUrlService.Size = new System.Drawing.Size(493, 20);
            this.txtUrlService.TabIndex = 1;
            // 
            // cboVerbs
            // 
            this.cboVerbs.FormattingEnabled = true;
            this.cboVerbs.Location = new System.Drawing.Point(3, 3);
            this.cboVerbs.Name = "cboVerbs";
            this.cboVerbs.Size = new System.Drawing.Size(100, 21);
            this.cboVerbs.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageHeaders);
            this.tabControl.Controls.Add(this.tabPageParameters);
            this.tabControl.Controls.Add(this.tabPageBody);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(95, 54);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedTab = this.tabPageHeaders;
            this.tabControl.Size = new System.Drawing.Size(605, 346);
            this.tabControl.TabIndex = 3;
            this.tabControl.Text = "tabControl1";
            // 
            // tabPageHeaders
            // 
            this.tabPageHeaders.BackColor = System.Drawing.Color.White;
            this.tabPageHeaders.Controls.Add(this.grdHeaders);
            this.tabPageHeaders.Displayed = true;
            this.tabPageHeaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageHeaders.ImageIndex = -1;
            this.tabPageHeaders.IsHighlighted = false;
            this.tabPageHeaders.Location = new System.Drawing.Point(4, 30);
            this.tabPageHeaders.Name = "tabPageHeaders";
            this.tabPageHeaders.Size = new System.Drawing.Size(597, 312);
            this.tabPageHeaders.TabIndex = 0;
            this.tabPageHeaders.Text = "Headers";
            // 
            // grdHeaders
            // 
            this.grdHeaders.AccessibleName = "grdHeaders";
            this.grdHeaders.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdHeaders.AllowUserToAddRows = true;
            this.grdHeaders.AllowUserToDeleteRows = true;
            this.grdHeaders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdHeaders.DrawBorders = true;
            this.grdHeaders.Location = new System.Drawing.Point(0, 0);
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
            customCheckBoxColumn1.AllowFiltering = false;
            customCheckBoxColumn1.AllowGroup = false;
            customCheckBoxColumn1.AllowHide = false;
            customCheckBoxColumn1.AllowReorder = false;
            customCheckBoxColumn1.AllowResize = false;
            customCheckBoxColumn1.AllowSort = false;
            customCheckBoxColumn1.FieldName = "Enabled";
            customCheckBoxColumn1.HeaderText = "";
            customCheckBoxColumn1.MaxWidth = 35;
            customCheckBoxColumn1.Name = "Enabled";
            customCheckBoxColumn1.Width = 35;
            gridViewTextBoxColumn1.FieldName = "Name";
            gridViewTextBoxColumn1.HeaderText = "HEADER";
            gridViewTextBoxColumn1.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn1.Name = "Name";
            gridViewTextBoxColumn1.Width = 115;
            gridViewTextBoxColumn2.FieldName = "Value";
            gridViewTextBoxColumn2.HeaderText = "VALUE";
            gridViewTextBoxColumn2.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn2.Name = "Value";
            gridViewTextBoxColumn2.Width = 150;
            gridViewTextBoxColumn3.FieldName = "Description";
            gridViewTextBoxColumn3.HeaderText = "DESCRIPTION";
            gridViewTextBoxColumn3.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn3.Name = "Description";
            gridViewTextBoxColumn3.Width = 270;
            customDeleteColumn1.AllowResize = false;
            customDeleteColumn1.AllowSort = false;
            customDeleteColumn1.HeaderText = "";
            customDeleteColumn1.MaxWidth = 30;
            customDeleteColumn1.MinWidth = 30;
            customDeleteColumn1.Name = "Delete";
            customDeleteColumn1.Width = 30;
            this.grdHeaders.MasterTemplate.Columns.Add(customCheckBoxColumn1);
            this.grdHeaders.MasterTemplate.Columns.Add(gridViewTextBoxColumn1);
            this.grdHeaders.MasterTemplate.Columns.Add(gridViewTextBoxColumn2);
            this.grdHeaders.MasterTemplate.Columns.Add(gridViewTextBoxColumn3);
            this.grdHeaders.MasterTemplate.Columns.Add(customDeleteColumn1);
            this.grdHeaders.MasterTemplate.EnableGrouping = false;
            this.grdHeaders.MasterTemplate.ShowHeaderCellButtons = true;
            this.grdHeaders.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdHeaders.Name = "grdHeaders";
            this.grdHeaders.ShowHeaderCellButtons = true;
            this.grdHeaders.Size = new System.Drawing.Size(597, 312);
            this.grdHeaders.TabIndex = 59;
            this.grdHeaders.Text = "cxGridView1";
            this.grdHeaders.ThemeName = "AlmevanTheme";
            this.grdHeaders.AddClick += new System.EventHandler<System.EventArgs>(this.grdHeaders_AddClick);
            this.grdHeaders.DeleteClick += new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdHeaders_DeleteClick);
            this.grdHeaders.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdHeaders_DeleteAll_Clicked);
            // 
            // tabPageParameters
            // 
            this.tabPageParameters.BackColor = System.Drawing.Color.White;
            this.tabPageParameters.Controls.Add(this.grdParameters);
            this.tabPageParameters.Displayed = true;
            this.tabPageParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageParameters.ImageIndex = -1;
            this.tabPageParameters.IsHighlighted = false;
            this.tabPageParameters.Location = new System.Drawing.Point(4, 30);
            this.tabPageParameters.Name = "tabPageParameters";
            this.tabPageParameters.Size = new System.Drawing.Size(597, 312);
            this.tabPageParameters.TabIndex = 1;
            this.tabPageParameters.Text = "Query Params";
            // 
            // grdParameters
            // 
            this.grdParameters.AccessibleName = "grdParameters";
            this.grdParameters.AccessibleRole = System.Windows.Forms.AccessibleRole.Table;
            this.grdParameters.AllowUserToAddRows = true;
            this.grdParameters.AllowUserToDeleteRows = true;
            this.grdParameters.BackColor = System.Drawing.Color.White;
            this.grdParameters.DeleteRowOnDeleteClick = true;
            this.grdParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdParameters.DrawBorders = true;
            this.grdParameters.Location = new System.Drawing.Point(0, 0);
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
            customCheckBoxColumn2.AllowHide = false;
            customCheckBoxColumn2.AllowReorder = false;
            customCheckBoxColumn2.AllowResize = false;
            customCheckBoxColumn2.AllowSort = false;
            customCheckBoxColumn2.FieldName = "Enabled";
            customCheckBoxColumn2.HeaderText = "";
            customCheckBoxColumn2.MaxWidth = 35;
            customCheckBoxColumn2.MinWidth = 35;
            customCheckBoxColumn2.Name = "Enabled";
            customCheckBoxColumn2.Width = 35;
            gridViewTextBoxColumn4.FieldName = "Key";
            gridViewTextBoxColumn4.HeaderText = "NAME";
            gridViewTextBoxColumn4.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn4.Name = "Key";
            gridViewTextBoxColumn4.Width = 115;
            gridViewTextBoxColumn5.FieldName = "Value";
            gridViewTextBoxColumn5.HeaderText = "VALUE";
            gridViewTextBoxColumn5.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn5.Name = "Value";
            gridViewTextBoxColumn5.Width = 150;
            gridViewTextBoxColumn6.FieldName = "Description";
            gridViewTextBoxColumn6.HeaderText = "DESCRIPTION";
            gridViewTextBoxColumn6.HeaderTextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            gridViewTextBoxColumn6.Name = "Description";
            gridViewTextBoxColumn6.Width = 266;
            customDeleteColumn2.AllowResize = false;
            customDeleteColumn2.AllowSort = false;
            customDeleteColumn2.HeaderText = "";
            customDeleteColumn2.MaxWidth = 34;
            customDeleteColumn2.MinWidth = 34;
            customDeleteColumn2.Name = "Delete";
            customDeleteColumn2.Width = 34;
            this.grdParameters.MasterTemplate.Columns.Add(customCheckBoxColumn2);
            this.grdParameters.MasterTemplate.Columns.Add(gridViewTextBoxColumn4);
            this.grdParameters.MasterTemplate.Columns.Add(gridViewTextBoxColumn5);
            this.grdParameters.MasterTemplate.Columns.Add(gridViewTextBoxColumn6);
            this.grdParameters.MasterTemplate.Columns.Add(customDeleteColumn2);
            this.grdParameters.MasterTemplate.EnableGrouping = false;
            this.grdParameters.MasterTemplate.ShowRowHeaderColumn = false;
            this.grdParameters.Name = "grdParameters";
            this.grdParameters.Size = new System.Drawing.Size(597, 312);
            this.grdParameters.TabIndex = 57;
            this.grdParameters.ThemeName = "AlmevanTheme";
            this.grdParameters.AddClick += new System.EventHandler<System.EventArgs>(this.grdParameters_AddClick);
            this.grdParameters.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdParameters_Actions_Needed);
            this.grdParameters.DeleteAll_Clicked += new System.EventHandler<System.EventArgs>(this.grdParameters_DeleteAll_Clicked);
            // 
            // tabPageBody
            // 
            this.tabPageBody.BackColor = System.Drawing.Color.White;
            this.tabPageBody.Controls.Add(this.txtRequest);
            this.tabPageBody.Displayed = true;
            this.tabPageBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageBody.ImageIndex = -1;
            this.tabPageBody.IsHighlighted = false;
            this.tabPageBody.Location = new System.Drawing.Point(4, 30);
            this.tabPageBody.Name = "tabPageBody";
            this.tabPageBody.Size = new System.Drawing.Size(597, 312);
            this.tabPageBody.TabIndex = 2;
            this.tabPageBody.Text = "Body";
            // 
            // txtRequest
            // 
            this.txtRequest.AccessibleName = "txtRequest";
            this.txtRequest.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRequest.Location = new System.Drawing.Point(0, 0);
            this.txtRequest.Name = "txtRequest";
            this.txtRequest.Size = new System.Drawing.Size(597, 312);
            this.txtRequest.TabIndex = 52;
            this.txtRequest.Text = "";
            this.txtRequest.WordWrap = false;
            this.txtRequest.Actions_Needed += new System.EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs>(this.txtRequest_Actions_Needed);
            // 
            // panRequestDetails
            // 
            this.panRequestDetails.Controls.Add(this.pbCopy);
            this.panRequestDetails.Controls.Add(this.lblRequestDetails);
            this.panRequestDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panRequestDetails.Location = new System.Drawing.Point(95, 27);
            this.panRequestDetails.Margin = new System.Windows.Forms.Padding(0);
            this.panRequestDetails.Name = "panRequestDetails";
            this.panRequestDetails.Size = new System.Drawing.Size(605, 27);
            this.panRequestDetails.TabIndex = 4;
            // 
            // pbCopy
            // 
            this.pbCopy.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.pbCopy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbCopy.Image = ((System.Drawing.Image)(resources.GetObject("pbCopy.Image")));
            this.pbCopy.Location = new System.Drawing.Point(3, 4);
            this.pbCopy.Name = "pbCopy";
            this.pbCopy.Size = new System.Drawing.Size(18, 18);
            this.pbCopy.TabIndex = 4;
            this.pbCopy.TabStop = false;
            this.pbCopy.ToolTipDuration = 1500;
            this.pbCopy.ToolTipText = "";
            this.pbCopy.Click += new System.EventHandler(this.pbCopy_Click);
            // 
            // lblRequestDetails
            // 
            this.lblRequestDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
            this.lblRequestDetails.AutoEllipsis = true;
            this.lblRequestDetails.Location = new System.Drawing.Point(27, 6);
            this.lblRequestDetails.Name = "lblRequestDetails";
            this.lblRequestDetails.Size = new System.Drawing.Size(574, 16);
            this.lblRequestDetails.TabIndex = 3;
            this.lblRequestDetails.UseMnemonic = false;
            this.lblRequestDetails.Click += new System.EventHandler(this.lblRequestDetails_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // RestApiTaskDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tlpMain);
            this.Name = "RestApiTaskDetailControl";
            this.Size = new System.Drawing.Size(700, 400);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panVerbAndEndpoint.ResumeLayout(false);
            this.panVerbAndEndpoint.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageHeaders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdHeaders)).EndInit();
            this.tabPageParameters.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdParameters)).EndInit();
            this.tabPageBody.ResumeLayout(false);
            this.panRequestDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbCopy)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
