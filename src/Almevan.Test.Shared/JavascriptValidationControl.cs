/*
 * Shows a validation rules editor above a read-only result pane and fills that pane from a
 * validation detail model. The constructor builds the child controls and then registers itself
 * with the presenter as its view. Through the view interface, the presenter can ask for the rules
 * control, which the navigation callback places in the rules tab, or for a debugger control.
 * Setting ValidationDetail refreshes the result caption and text, and disposal unregisters the
 * view.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.Shared.Presentation;
using PresentationResources = Almevan.Test.Shared.Resources.Resource;

namespace Almevan.Test.Shared
{
    public partial class JavascriptValidationControl : BaseControl, IJavascriptValidationControlView
    {
        #region Private Fields

        private readonly JavascriptValidationControlPresenter _presenter;
        private BaseValidationDetailModel _validationDetail;

        #endregion Private Fields


        public JavascriptValidationControl(JavascriptValidationControlPresenter presenter)
        {
            _presenter = presenter;
            
            // Controls are built before registration so they already exist if the presenter calls
            // back into the view while registering.
            InitializeComponent();
            _presenter.RegisterView(this, PresentationResources.ResourceManager);
        }

        #region Public Properties

        public BaseValidationDetailModel ValidationDetail
        {
            get { return _validationDetail; }
            set
            {
                _validationDetail = value;
                // Every assignment rebuilds the caption and text, even if the same model is
                // assigned again.
                ResetValidationDetailBindings();
            }
        }

        #endregion Public Properties


        #region IJavascriptValidationControlView members

        public JavascriptValidationRulesControlPresenter ShowJavascriptValidationRules()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptValidationRulesControl(AddJavascriptValidationRulesControl);
        }

        public JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptDebuggerControl(ParentForm, false);
        }
        
        #endregion IJavascriptValidationControlView members


        #region Internal methods

        internal void AddJavascriptValidationRulesControl(Control newControl)
        {
            // Clearing first makes a new control replace any earlier one instead of stacking, and
            // lets a null argument leave the tab empty.
            tabPageValidationRules.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;

                tabPageValidationRules.Controls.Add(newControl);
            }
        }

        #endregion Internal methods


        #region Private methods

        private void ResetValidationDetailBindings()
        {
            // A failure, such as a null ValidationDetail, is logged instead of thrown, and
            // anything set before the failure stays set.
            try
            {
                panResult.Text = GetResultCaption();

                txtResult.Text = ValidationDetail.Result;
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }
        }

        private string GetResultCaption()
        {
            // Builds the resource key from three parts. For example, a definition model with
            // TaskType X gives "lblTestElementType_ValidationDefinitionDetail_ResultTab_X", and
            // any other model type takes the execution segment.
            var caption = "lblTestElementType_";

            caption += ValidationDetail is ValidationDefinitionDetailModel ? "ValidationDefinitionDetail_" : "ValidationExecutionDetail_";

            caption += "ResultTab_" + ValidationDetail.TaskType;

            return ResourceUtil.GetResource(PresentationResources.ResourceManager, caption);
        }

        #endregion Private methods


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _presenter?.UnregisterView();
                components?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
