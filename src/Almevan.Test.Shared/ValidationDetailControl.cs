/*
 * Shows a row of radio buttons, each in its own panel, for choosing a validation kind, above a
 * panel that hosts the editor for the chosen kind. Assigning ValidationDetail rebinds each radio's
 * Checked to a boolean property of the model and hooks the model's change events, which this
 * control re-raises as its own events after re-reading the radios. The presenter comes in through
 * the constructor, is registered with this view there and unregistered on dispose. The Show
 * methods ask NavigationManager for an editor presenter, and AddValidationControl swaps the hosted
 * editor.
 */
using Almevan.Shared.UI;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.Shared.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Test.Shared
{
    public partial class ValidationDetailControl : BaseControl, IValidationDetailControlView
    {
        #region Fields

        /// <summary>
        /// Supplied by the caller; it gets this view in the constructor and is released in Dispose.
        /// </summary>
        private ValidationDetailControlPresenter _presenter = null;
        /// <summary>
        /// Model currently bound to the radios; null means no bindings and no event handlers are
        /// attached.
        /// </summary>
        private BaseValidationDetailModel _validationDetail = null;
        #endregion Fields

        #region Constructors

        public ValidationDetailControl(ValidationDetailControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            // Runs after InitializeComponent, so the radios and panels already exist when the
            // presenter receives the view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion Constructors

        #region Events

        public event EventHandler<PropertyChangingEventArgs> ValidationDetail_PropertyChanging;
        public event EventHandler<PropertyChangedEventArgs> ValidationDetail_PropertyChanged;

        #endregion Events

        #region Event Handlers

        private void validationDetail_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // Subscribers are called first, so one of them can set Cancel on a
            // DataChangingEventArgs before the check below reads it.
            OnValidationDetail_PropertyChanging(sender, e);
            if ((e as Almevan.Shared.DataChangingEventArgs)?.Cancel == true)
            {
                // A refused change raises no PropertyChanged: the validation types show the model's type again.
                ReadBindings(flpValidationType);
            }
        }

        private void validationDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the validation types, each in its own panel, are read again.
            ReadBindings(flpValidationType);
            // The radios are refreshed before subscribers run, so they see radios that match the
            // model.
            OnValidationDetail_PropertyChanged(sender, e);
        }

        #endregion Event Handlers

        #region Properties

        public BaseValidationDetailModel ValidationDetail
        {
            get { return _validationDetail; }
            // Order matters: the old model is unhooked before the swap so it can no longer drive
            // this control, then bindings are rebuilt, then the new model is hooked. Assigning the
            // same model again unhooks and rehooks it, so handlers never attach twice; assigning
            // null leaves the radios unbound.
            set
            {
                if (_validationDetail != null)
                {
                    _validationDetail.PropertyChanging -= validationDetail_PropertyChanging;
                    _validationDetail.PropertyChanged -= validationDetail_PropertyChanged;
                }
                _validationDetail = value;
                ResetValidationDetailBindings();
                if (_validationDetail != null)
                {
                    _validationDetail.PropertyChanging += validationDetail_PropertyChanging;
                    _validationDetail.PropertyChanged += validationDetail_PropertyChanged;
                }
            }
        }

        public HashSet<ValidationType> AvailableValidationTypes
        {
            // Write-only. A null set shows just the string-comparison panel, since Basic falls
            // back to true and every other panel to false; for example {HL7, XML} shows the HL7
            // v2.x and XML panels and hides String Comparison. Only visibility changes, not the
            // model's selection.
            set
            {
                panValidationTypeBasic.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.Default) ?? true;
                panValidationTypeCheckList.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.CheckList) ?? false;
                panValidationTypeDataSet.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.DataSet) ?? false;
                panValidationTypeER7.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.HL7) ?? false;
                panValidationTypeXML.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.XML) ?? false;
                panValidationTypeJson.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.Json) ?? false;
                panValidationTypeHttpRequestResult.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.HttpRequestResult) ?? false;
                panValidationTypeJavascript.Visible = value?.Contains(Almevan.Test.BusinessObject.ValidationType.Javascript) ?? false;
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// The first five Show methods hand this control to NavigationManager; the JSON, HTTP
        /// result and JavaScript ones pass AddValidationControl as a callback instead. Each returns
        /// whatever presenter NavigationManager gives back.
        /// </summary>
        public BasicValidationControlPresenter ShowBasicValidationControl()
        {
            return NavigationManager.Instance.ShowBasicValidationControl(this);
        }

        public CheckListValidationControlPresenter ShowCheckListValidationControl()
        {
            return NavigationManager.Instance.ShowCheckListValidationControl(this);
        }

        public DataSetValidationControlPresenter ShowDataSetValidationControl()
        {
            return NavigationManager.Instance.ShowDataSetValidationControl(this);
        }

        public ER7ValidationControlPresenter ShowER7ValidationControl()
        {
            return NavigationManager.Instance.ShowER7ValidationControl(this);
        }

        public XMLValidationControlPresenter ShowXMLValidationControl()
        {
            return NavigationManager.Instance.ShowXMLValidationControl(this);
        }

        public JsonValidationControlPresenter ShowJsonValidationControl()
        {
            return NavigationManager.Instance.ShowJsonValidationControl(this.AddValidationControl);
        }

        public HttpRequestResultValidationControlPresenter ShowHttpRequestResultValidationControl()
        {
            return NavigationManager.Instance.ShowHttpRequestResultValidationControl(this.AddValidationControl);
        }

        public JavascriptValidationControlPresenter ShowJavascriptValidationControl()
        {
            return NavigationManager.Instance.ShowJavascriptValidationControl(this.AddValidationControl);
        }

        #endregion Public Methods

        #region Internal Methods

        /// <summary>
        /// Replaces the hosted editor: every current child of panValidation is disposed and the
        /// collection cleared, then the new control is docked to fill. A null argument just empties
        /// the panel. Layout is suspended so the removal and the add cause one layout pass.
        /// </summary>
        internal void AddValidationControl(Control newControl)
        {
            panValidation.SuspendLayout();

            // Iterates over a copy, so the Controls collection may change while children are
            // disposed.
            foreach (var current in panValidation.Controls.OfType<Control>().ToList())
            {
                current.Dispose();
            }
            panValidation.Controls.Clear();

            if(newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panValidation.Controls.Add(newControl);
            }

            panValidation.ResumeLayout();
        }

        #endregion Internal Methods

        #region Protected Methods

        protected void OnValidationDetail_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // With no subscribers the null-conditional call does nothing.
            ValidationDetail_PropertyChanging?.Invoke(sender, e);
        }

        protected void OnValidationDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ValidationDetail_PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Covers all eight radios; any radio added to ResetValidationDetailBindings must be added
        /// to both the array and the clear calls here, or a stale binding would remain on it.
        /// </summary>
        private void ClearValidationDetailBindings()
        {
            // Under Mono the cleared bindings would go on writing the radios' next values into the task shown before.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { rbValidationTypeBasic, rbValidationTypeCheckList, rbValidationTypeDataSet, rbValidationTypeER7, rbValidationTypeXML, rbValidationTypeJson, rbValidationTypeHttpRequestResult, rbValidationTypeJavascript });
            rbValidationTypeBasic.DataBindings.Clear();
            rbValidationTypeCheckList.DataBindings.Clear();
            rbValidationTypeDataSet.DataBindings.Clear();
            rbValidationTypeER7.DataBindings.Clear();
            rbValidationTypeXML.DataBindings.Clear();
            rbValidationTypeJson.DataBindings.Clear();
            rbValidationTypeHttpRequestResult.DataBindings.Clear();
            rbValidationTypeJavascript.DataBindings.Clear();
        }

        private void ResetValidationDetailBindings()
        {
            ClearValidationDetailBindings();


            // A null model only clears the bindings and leaves flpValidationType's visibility as
            // it was.
            if (ValidationDetail != null)
            {
                //
                // Validation details
                //
                flpValidationType.Visible = ValidationDetail is ValidationDefinitionDetailModel;
                // Only a ValidationDefinitionDetailModel gets the radio row and its bindings; any
                // other model hides the row and leaves the radios unbound.
                if (ValidationDetail is ValidationDefinitionDetailModel)
                {
                    // OnPropertyChanged writes Checked into the model as soon as it changes, and
                    // false turns off formatting for the plain boolean.
                    rbValidationTypeBasic.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeBasicSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeCheckList.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeCheckListSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeDataSet.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeDataSetSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeER7.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeER7Selected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeXML.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeXMLSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeJson.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeJsonSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeHttpRequestResult.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeHttpSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                    rbValidationTypeJavascript.DataBindings.Add("Checked", ValidationDetail, "ValidationDetailTypeJavascriptSelected", false, DataSourceUpdateMode.OnPropertyChanged);
                }
            }
        }

        #endregion Protected Methods

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            // Does the same unhooking as assigning a null model, plus unregistering the presenter.
            if (disposing)
            {
                // Any exception from this cleanup is caught so that components and the base class
                // are still disposed.
                try
                {
                    ClearValidationDetailBindings();
                    if (_validationDetail != null)
                    {
                        _validationDetail.PropertyChanging -= validationDetail_PropertyChanging;
                        _validationDetail.PropertyChanged -= validationDetail_PropertyChanged;
                    }
                    _presenter?.UnregisterView();
                }
                catch
                {
                }
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion IDisposable
    }
}
