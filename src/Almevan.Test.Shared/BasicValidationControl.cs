/*
 * Shows a set of basic validations: a grid of entries with an operator combo column, a text box
 * holding the last result, and a pager over task executions. The constructor takes a presenter,
 * registers this control as its view, and Dispose unregisters it. Two models are set from outside.
 * ValidationDetail sets the result tab caption, the pager and the grid's read-only state.
 * BasicValidationDetail is bound to the text box and the grid, and its PropertyChanged is watched.
 * Clicks and requests from the child controls are passed back out as this control's own events
 * through the protected On methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Test.Shared
{
    public partial class BasicValidationControl : BaseControl, IBasicValidationControlView
    {
        /// <summary>
        /// Name of the grid column that InitializeDisplay looks up and fills with the operator
        /// choices.
        /// </summary>
        const string COLUMN_OPERATOR = "Operator";

        /// <summary>
        /// Kept after construction so Dispose can unregister this view from it.
        /// </summary>
        BasicValidationControlPresenter _presenter;
        BaseValidationDetailModel _validationDetail;
        /// <summary>
        /// Holds the model whose PropertyChanged this control subscribes to. Only the
        /// BasicValidationDetail setter and Dispose add or remove that handler.
        /// </summary>
        BasicValidationModel _basicValidationDetail;

        #region Event publication

        /// <summary>
        /// These events pass on events from the grid, the text box, the pager and the model, so
        /// subscribers only need to listen to this control.
        /// </summary>
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> Validations_PropertyChanged;
        public event EventHandler<GridViewActionsNeededEventArgs> Validation_Actions_Needed;
        public event EventHandler<EventArgs> AddValidation_Clicked;
        public event EventHandler<CheckAllClickedEventArgs> CheckValidations_Clicked;
        public event EventHandler<EventArgs> DeleteValidations_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteValidation_Clicked;
        public event EventHandler<TextSelectionActionsNeededEventArgs> LastResultActions_Needed;
        public event EventHandler<PageSelectionChangedEventArgs> Results_SelectionChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// The order matters. InitializeComponent creates the child controls that InitializeDisplay
        /// then sets up, and the presenter is registered last, once the control is fully built.
        /// </summary>
        public BasicValidationControl(BasicValidationControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();

            _presenter.RegisterView(this,
                           Resources.Resource.ResourceManager);
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Reads the result binding again, then raises the event with the model, not this control,
        /// as sender.
        /// </summary>
        private void basicValidationDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the result shown is read again.
            ReadBindings(txtLastResult);
            // Subscribers get the model's own sender and property name unchanged.
            OnValidations_PropertyChanged(
                sender,
                e);
        }

        //=============================

        private void grdValidation_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            OnValidation_Actions_Needed(e);
        }

        private void grdValidation_AddClick(object sender, EventArgs e)
        {
            OnAddValidation_Clicked(EventArgs.Empty);
        }

        private void grdValidation_CheckAll_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            OnCheckValidations_Clicked(e);
        }

        private void grdValidation_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteValidations_Clicked(EventArgs.Empty);
        }

        private void grdValidation_DeleteClick(object sender, GridViewCellEventArgs e)
        {
            // Passes the data item bound to the clicked row, which is an element of
            // BasicValidationDetail.Entries, not the grid row itself.
            OnDeleteValidation_Clicked(new ObjectEventArgs(e.Row.DataBoundItem));
        }

        //=============================

        private void txtLastResult_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            OnLastResultActions_Needed(e);
        }

        private void pagResults_Page_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            OnResults_SelectionChanged(e);
        }

        #endregion;

        #region public properties

        public BaseValidationDetailModel ValidationDetail
        {
            get
            {
                return _validationDetail;
            }
            set
            {
                _validationDetail = value;
                // Each assignment rebuilds the caption, pager and grid state from the new value.
                // Assigning null hides the pager and changes nothing else.
                ResetValidationDetailBindings();
            }
        }

        public BasicValidationModel BasicValidationDetail
        {
            get
            {
                return _basicValidationDetail;
            }
            set
            {
                // The handler is removed from the old model before it is replaced. Otherwise the
                // old model's changes would still reach this control.
                if (_basicValidationDetail !=
                    null)
                {
                    _basicValidationDetail.PropertyChanged -=
                        new System.ComponentModel.PropertyChangedEventHandler(basicValidationDetail_PropertyChanged);
                }
                _basicValidationDetail = value;
                // Rebinding happens between the unsubscribe and the subscribe, so the text box and
                // grid already show the new model when its first change arrives.
                ResetBasicValidationBindings();

                // A null value leaves the controls unbound and no model subscribed. Assigning the
                // same instance again removes and re-adds the handler, so it stays subscribed
                // once.
                if (_basicValidationDetail !=
                    null)
                {
                    _basicValidationDetail.PropertyChanged +=
                        new System.ComponentModel.PropertyChangedEventHandler(basicValidationDetail_PropertyChanged);
                }
            }
        }

        #endregion

        #region IBasicValidationControlView implementation
        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data,
                                                              GeneratorModel selectedGenerator,
                                                              string title)
        {
            // Opens the window through the shared NavigationManager with TopForm as owner, and
            // returns the presenter it hands back.
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm,
                                                                   data,
                                                                   selectedGenerator,
                                                                   title);
        }

        //=============================

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(TopForm,
                                                                 data);
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Each On method raises its event only when there is at least one subscriber. The null
        /// check avoids a NullReferenceException when nobody listens.
        /// </summary>
        protected void OnValidations_PropertyChanged(object sender,  System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Validations_PropertyChanged !=
                null)
            {
                Validations_PropertyChanged(sender, e);
            }
        }

        protected void OnValidation_Actions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (Validation_Actions_Needed !=
                null)
            {
                // Unlike OnValidations_PropertyChanged, the relayed grid and pager events use this
                // control as sender.
                Validation_Actions_Needed(this,
                                          e);
            }
        }

        protected void OnAddValidation_Clicked(EventArgs e)
        {
            if (AddValidation_Clicked !=
                null)
            {
                AddValidation_Clicked(this,
                                      e);
            }
        }

        protected void OnCheckValidations_Clicked(CheckAllClickedEventArgs e)
        {
            if (CheckValidations_Clicked !=
                null)
            {
                CheckValidations_Clicked(this,
                                         e);
            }
        }

        protected void OnDeleteValidations_Clicked(EventArgs e)
        {
            if (DeleteValidations_Clicked !=
                null)
            {
                DeleteValidations_Clicked(this,
                                          e);
            }
        }

        protected void OnDeleteValidation_Clicked(ObjectEventArgs e)
        {
            if (DeleteValidation_Clicked !=
                null)
            {
                DeleteValidation_Clicked(this,
                                         e);
            }
        }

        protected void OnLastResultActions_Needed(TextSelectionActionsNeededEventArgs e)
        {
            if (LastResultActions_Needed !=
                null)
            {
                LastResultActions_Needed(this,
                                         e);
            }
        }

        protected void OnResults_SelectionChanged(PageSelectionChangedEventArgs e)
        {
            if (Results_SelectionChanged !=
                null)
            {
                Results_SelectionChanged(this,
                                         e);
            }
        }

        #endregion

        #region UI Components initialization

        void InitializeDisplay()
        {
            // The pager starts hidden. Only ResetValidationDetailBindings shows it, when a
            // definition has more than one execution.
            pagResults.Visible = false;

            // The as cast gives null if the column is missing or is not a combo column, and in
            // that case setup is skipped.
            GridViewComboBoxColumn operationColumn = grdValidation.Columns[COLUMN_OPERATOR] as GridViewComboBoxColumn;
            if (operationColumn !=
                null)
            {
                // Each pair from GetKeyValuePairs shows its Key in the combo and stores its Value
                // in the bound entry.
                operationColumn.DisplayMember = "Key";
                operationColumn.ValueMember = "Value";
                operationColumn.DataSource = ValidationOperationTypeUtil.GetKeyValuePairs();
            }
        }

        //=============================

        void ClearValidationDetailBindings()
        {
        }

        void ResetValidationDetailBindings()
        {
            ClearValidationDetailBindings();

            // The pager is hidden before the type checks, so a detail that is neither type also
            // ends with no pager.
            pagResults.Visible = false;

            if (ValidationDetail is
                ValidationDefinitionDetailModel)
            {
                // The caption is looked up under a resource key made of a fixed prefix and the
                // name of the detail's TaskType.
                panLastResult.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager,
                                                              "lblTestElementType_ValidationDefinitionDetail_ResultTab_" +
                                                              ValidationDetail.TaskType.ToString());

                ValidationDefinitionDetailModel definitionDetail = (ValidationDefinitionDetailModel)ValidationDetail;
                if (definitionDetail.TaskDefinition !=
                    null &&
                    definitionDetail.TaskDefinition.ContainsTaskExecution &&
                    definitionDetail.TaskDefinition.TaskExecutions.Count > 1)
                {
                    // The handler is detached while TotalPage and CurrentPage are set, so these
                    // changes do not raise Results_SelectionChanged. Removing it before adding it
                    // back also keeps it from being attached twice when this runs again.
                    pagResults.Page_SelectionChanged -= new System.EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);

                    pagResults.Visible = true;
                    // For example, with three executions the pager gets three pages and opens on
                    // page 3, the last one. With zero or one execution the pager stays hidden.
                    pagResults.TotalPage = definitionDetail.TaskDefinition.TaskExecutions.Count;
                    pagResults.CurrentPage = definitionDetail.TaskDefinition.TaskExecutions.Count;

                    pagResults.Page_SelectionChanged += new EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);
                }

            }
            else
            {
                if (ValidationDetail is
                    ValidationExecutionDetailModel)
                {
                    // An execution detail is shown read-only. The validation panel is collapsed
                    // when the detail has no active basic validation.
                    grdValidation.ReadOnly = true;
                    sptMain.Panel1Collapsed = !ValidationDetail.ContainsActiveBasicValidation;

                    panLastResult.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager,
                                                                  "lblTestElementType_ValidationExecutionDetail_ResultTab_" +
                                                                  ValidationDetail.TaskType.ToString());
                }
            }
        }


        void ClearBasicValidationBindings()
        {
            // Clearing first matters because WinForms throws an ArgumentException if a second
            // binding is added for the same Text property.
            txtLastResult.DataBindings.Clear();
            grdValidation.DataSource = null;
        }

        void ResetBasicValidationBindings()
        {
            ClearBasicValidationBindings();

            if (BasicValidationDetail !=
                null)
            {
                // DataSourceUpdateMode.Never makes this binding one-way: text in the box is never
                // written back to Result.
                txtLastResult.DataBindings.Add("Text",
                                               BasicValidationDetail,
                                               "Result",
                                               false,
                                               DataSourceUpdateMode.Never);

                // The entries are wrapped in a BindingSource rather than given to the grid
                // directly.
                grdValidation.DataSource =
                    new BindingSource()
                    {
                        DataSource = BasicValidationDetail.Entries
                    };
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Handlers are detached from the child controls, the model and the presenter. Any
                // exception thrown here is swallowed, so components and the base class are still
                // disposed.
                try
                {
                    ClearValidationDetailBindings();
                    ClearBasicValidationBindings();

                    grdValidation.Actions_Needed -= new System.EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs>(this.grdValidation_Actions_Needed);
                    grdValidation.AddClick -= new System.EventHandler<System.EventArgs>(this.grdValidation_AddClick);
                    grdValidation.CheckAll_Clicked -= new System.EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs>(this.grdValidation_CheckAll_Clicked);
                    grdValidation.DeleteAll_Clicked -= new System.EventHandler<System.EventArgs>(this.grdValidation_DeleteAll_Clicked);
                    grdValidation.DeleteClick -= new System.EventHandler<Telerik.WinControls.UI.GridViewCellEventArgs>(this.grdValidation_DeleteClick);

                    txtLastResult.Actions_Needed -= new EventHandler<TextSelectionActionsNeededEventArgs>(txtLastResult_Actions_Needed);

                    pagResults.Page_SelectionChanged -= new System.EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);

                    if (_basicValidationDetail !=
                        null)
                    {
                        // Removing this handler stops a model that outlives the control from
                        // calling into a disposed control.
                        _basicValidationDetail.PropertyChanged -=
                            new System.ComponentModel.PropertyChangedEventHandler(basicValidationDetail_PropertyChanged);
                    }

                    if (_presenter !=
                        null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }
                // components holds the designer-created parts, and it may be null when none were
                // created.
                if (components !=
                    null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
