/*
 * Shows the expected HTTP response status code of a validation detail model in one combo box, and
 * writes the user's choice back only for definition models. The constructor fills the combo's list
 * and registers the control with the presenter. Assigning ValidationDetail unhooks the change
 * handler, loads the combo from the model, and rehooks the handler only for definition models.
 * Exceptions in these steps are logged, not rethrown.
 */
using System;
using Almevan.Test.Shared.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Resources;
using System.Net;

namespace Almevan.Test.Shared
{
    public partial class HttpRequestResultValidationControl : BaseControl, IHttpRequestResultValidationControlView
    {
        private HttpRequestResultValidationControlPresenter _presenter;
        private BaseValidationDetailModel _validationDetail;

        /// <summary>
        /// InitializeComponent must run before InitializeDisplay because it creates the combo.
        /// Setting DataSource there may raise SelectedValueChanged, but ValidationDetail is still
        /// null, so the handler writes nothing.
        /// </summary>
        public HttpRequestResultValidationControl(HttpRequestResultValidationControlPresenter presenter)
        {
            this._presenter = presenter;
            this.InitializeComponent();
            this.InitializeDisplay();
            this._presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Event Handler

        /// <summary>
        /// Fires only while subscribed: from designer setup until the first ValidationDetail
        /// assignment, and afterwards only once a definition model is loaded. A failing cast of
        /// SelectedValue is logged and the model is left unchanged.
        /// </summary>
        private void cboExpectedStatusCode_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    (this.ValidationDetail as ValidationDefinitionDetailModel).ExpectedStatusCode = (HttpStatusCode)this.cboExpectedStatusCode.SelectedValue;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion Event Handler

        #region Public Interface

        public BaseValidationDetailModel ValidationDetail
        {
            get
            {
                return this._validationDetail;
            }

            set
            {
                this._validationDetail = value;
                // Rebinds on every assignment, including null or an unrecognised model type, which
                // leaves the handler detached and the combo as it was.
                this.ResetValidationDetailBindings();
            }
        }

        #endregion Public Interface

        #region Private

        private void InitializeDisplay()
        {
            try
            {
                this.cboExpectedStatusCode.DisplayMember = "Key";
                this.cboExpectedStatusCode.ValueMember = "Value";
                // Each entry shows its Key text while its Value becomes the combo's SelectedValue,
                // which the handler casts to HttpStatusCode.
                this.cboExpectedStatusCode.DataSource = HttpStatusCodeUtil.GetDisplayValues().ToKVPs();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ClearValidationDetailBindings()
        {
            try
            {
                // Removing a handler that is not attached has no effect, so this can run on every
                // reset and keeps the handler from being attached twice.
                this.cboExpectedStatusCode.SelectedValueChanged -= new EventHandler(this.cboExpectedStatusCode_SelectedValueChanged);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ResetValidationDetailBindings()
        {
            try
            {
                // Unhooking first means loading the model's code into the combo below cannot fire
                // the handler and echo the value back into the model.
                this.ClearValidationDetailBindings();

                if (this.ValidationDetail is ValidationDefinitionDetailModel)
                {
                    this.ResetValidationDefinitionBindings(this.ValidationDetail as ValidationDefinitionDetailModel);
                }
                else if (this.ValidationDetail is ValidationExecutionDetailModel)
                {
                    this.ResetValidationExecutionBindings(this.ValidationDetail as ValidationExecutionDetailModel);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void ResetValidationDefinitionBindings(ValidationDefinitionDetailModel validationDefinition)
        {
            this.cboExpectedStatusCode.SelectedValue = validationDefinition.HttpRequestResultValidation.ExpectedStatusCode;

            // Attached only after SelectedValue is set, so the initial load is not written back.
            this.cboExpectedStatusCode.SelectedValueChanged += new EventHandler(this.cboExpectedStatusCode_SelectedValueChanged);
        }

        private void ResetValidationExecutionBindings(ValidationExecutionDetailModel validationExecution)
        {
            // No handler is rehooked here, so execution results are displayed but combo changes
            // are not stored.
            this.cboExpectedStatusCode.SelectedValue = validationExecution.HttpRequestResultValidation.ExpectedStatusCode;
        }

        #endregion Private

        #region Form Controls

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregistering lets the presenter drop its link to this disposed view.
                this._presenter?.UnregisterView();
                this.components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Form Controls
    }
}
