/*
 * Shows a web service task's SOAP settings and forwards each user action to the parent control
 * rather than acting on it here. Assigning WebServiceTaskDetail binds the host label, service
 * path, request text, headers grid and SOAP action box to that model. Assigning SOAPActions
 * refills the action list and rebinds only the action box. Bindings are cleared before they are
 * added again, so repeated assignments don't stack duplicate bindings on one property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
    public partial class SoapApiTaskDetailControl : UserControl
    {
        /// <summary>
        /// Every handler calls this directly, so it must not be null once events can fire.
        /// </summary>
        private WebServiceTaskDetailControl _parent;
        private WebServiceTaskDetailModel _webServiceTaskDetail;

        public SoapApiTaskDetailControl(WebServiceTaskDetailControl parent)
        {
            _parent = parent;

            InitializeComponent();
        }

        private void btnSoapActionRefresh_Click(object sender, EventArgs e)
        {
            _parent.OnRefreshSOAPActions(EventArgs.Empty);
        }

        private void cboSoapAction_SelectedValueChanged(object sender, EventArgs e)
        {
            // The combo box is not wired in the designer, so this only runs after SOAPActions has
            // been set once. SelectedItem can be null when the typed text matches no item, and it
            // is passed on as is.
            _parent.OnSoapAction_SelectedValueChanged(new ObjectEventArgs(cboSoapAction.SelectedItem));
        }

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
            // If the row is missing or not bound to a header entry, the parent still gets called,
            // with a null entry.
            var entry = e.Row?.DataBoundItem as WebServiceHeaderEntryModel;
            _parent.OnDeleteHeader_Clicked(new ObjectEventArgs<WebServiceHeaderEntryModel>(entry));
        }

        private void txtRequest_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            _parent.OnRequest_Actions_Needed(e);
        }

        public WebServiceTaskDetailModel WebServiceTaskDetail
        {
            get
            {
                return _webServiceTaskDetail;
            }
            set
            {
                _webServiceTaskDetail = value;
                // Rebinds even when the same model is assigned again.
                ResetWebServiceTaskDetailBindings();
            }
        }

        public List<string> SOAPActions
        {
            set
            {
                // Detached while the list is rebuilt, so refilling doesn't report selection
                // changes to the parent.
                cboSoapAction.SelectedValueChanged -= cboSoapAction_SelectedValueChanged;

                // Removed before the items change, so the rebuild can't write into the model's
                // SOAPAction through the binding.
                ClearSOAPActionBinding();

                cboSoapAction.Items.Clear();
                if (value?.Count > 0)
                {
                    // Sorted with the default string comparer, e.g. {"b", "a"} becomes "a", "b"; a
                    // null or empty list leaves no items.
                    cboSoapAction.Items.AddRange(value.OrderBy(entry => entry).ToArray());
                }

                // Free text entry stays possible either way; only the drop-down list appears once
                // there are items.
                cboSoapAction.DropDownStyle = cboSoapAction.Items.Count == 0 ? ComboBoxStyle.Simple : ComboBoxStyle.DropDown;

                AddSOAPActionBinding();

                cboSoapAction.SelectedValueChanged += cboSoapAction_SelectedValueChanged;
            }
        }

        private void ClearWebServiceTaskDetailBindings()
        {
            ClearSOAPActionBinding();

            lblUrlHostNameAndPort.DataBindings.Clear();
            txtUrlService.DataBindings.Clear();
            txtRequest.DataBindings.Clear();
        }

        private void ClearSOAPActionBinding()
        {
            cboSoapAction.DataBindings.Clear();
        }

        private void ResetWebServiceTaskDetailBindings()
        {
            ClearWebServiceTaskDetailBindings();

            if (WebServiceTaskDetail != null)
            {
                // Never makes the label display-only; the two text boxes write back to the model
                // only when they validate.
                lblUrlHostNameAndPort.DataBindings.Add("Text", WebServiceTaskDetail, nameof(WebServiceTaskDetail.HostNameAndPort), false, DataSourceUpdateMode.Never);
                txtUrlService.DataBindings.Add("Text", WebServiceTaskDetail, nameof(WebServiceTaskDetail.Uri), false, DataSourceUpdateMode.OnValidation);
                txtRequest.DataBindings.Add("Text", WebServiceTaskDetail, nameof(WebServiceTaskDetail.Request), false, DataSourceUpdateMode.OnValidation);

                // A fresh BindingSource is made on each assignment to wrap the model's Headers.
                grdHeaders.DataSource = new BindingSource { DataSource = WebServiceTaskDetail.Headers };

                AddSOAPActionBinding();
            }
        }

        private void AddSOAPActionBinding()
        {
            // Guards against SOAPActions being set before any model has been assigned.
            if(WebServiceTaskDetail != null)
            {
                // OnPropertyChanged pushes each change of the box's text into SOAPAction right
                // away.
                cboSoapAction.DataBindings.Add("Text", WebServiceTaskDetail, nameof(WebServiceTaskDetail.SOAPAction), false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #region Dispose Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                btnSoapActionRefresh.Click -= btnSoapActionRefresh_Click;
                cboSoapAction.SelectedValueChanged -= cboSoapAction_SelectedValueChanged;
                grdHeaders.AddClick -= grdHeaders_AddClick;
                grdHeaders.DeleteAll_Clicked -= grdHeaders_DeleteAll_Clicked;
                grdHeaders.DeleteClick -= grdHeaders_DeleteClick;
                txtRequest.Actions_Needed -= txtRequest_Actions_Needed;

                // Detaches the controls from the model, since the model can outlive this control.
                ClearWebServiceTaskDetailBindings();

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
