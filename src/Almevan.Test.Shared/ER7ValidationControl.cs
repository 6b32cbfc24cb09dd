/*
 * Hosts the settings and result panes of an ER7 validation task and passes the user's actions on
 * to an ER7ValidationControlPresenter, which drives it through IER7ValidationControlView. The
 * presenter sets ValidationDetail, ER7Validation, FilterModeAvailable and BasicAdvancedMode, and
 * fills the three validation tabs and the result group through the Add*Control methods with
 * controls from the Show* methods. Clicks, checkbox changes, tab switches and pager moves come
 * back to the presenter as the view's events. ValidationDetail decides the layout: a definition
 * model gets editable two-way bindings, while any other model hides the configuration and shows
 * only its active validation tabs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared.Resources;
using Almevan.Shared.UI;
using Almevan.Test.Shared.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared
{
	/// <summary>
	/// WinForms view whose state lives in the bound models and in which tab is selected; it keeps
	/// only the references below.
	/// </summary>
	public class ER7ValidationControl : BaseControl, IER7ValidationControlView
	{
		/// <summary>
		/// Set once in the constructor and unregistered in Dispose.
		/// </summary>
		ER7ValidationControlPresenter _presenter;

        BaseValidationDetailModel _validationDetail;
        /// <summary>
        /// Only the model held here has its PropertyChanged forwarded; the setter moves the
        /// subscription when it is replaced.
        /// </summary>
        ER7ValidationModel _er7Validation;

        /// <summary>
        /// Read together with the selected tab by ManageFilterVisibility; starts true through
        /// InitializeDisplay.
        /// </summary>
        bool _filterModeAvailable;

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tlpConfiguration;
        private SplitContainer sptMain;
        private Label lblBrowseProfile;
        private FlowLayoutPanel flpBrowseProfile;
        private FlowLayoutPanel flpExpectedMessageCount;
        private CxCheckBox ckUseMessageConformance;
        private Label lblProfile;
        private CommonActionButton btnBrowseProfile;
        private CxCheckBox ckUseExpectedMessageCount;
        private TextBox txtExpectedMessageCount;
        private Almevan.Shared.UI.TabControl tabControlValidation;
        private Almevan.Shared.UI.TabPage tabPageHL7Validation;
        private Almevan.Shared.UI.TabPage tabPageMessageConformance;
        private Almevan.Shared.UI.TabPage tabPageMessageComparison;
        private GroupBox panLastResult;
        private FlowLayoutPanel flpFilterMode;
        private Almevan.Shared.UI.LinkLabel btnBasicFilter;
        private Almevan.Shared.UI.LinkLabel btnAdvancedFilter;
        private PageControl pagResults;

        /// <summary>
        /// Order matters: the designer controls must exist before InitializeDisplay touches them,
        /// and the presenter is registered last so anything it sets on the view finds a finished
        /// control.
        /// </summary>
        public ER7ValidationControl(ER7ValidationControlPresenter presenter)
		{			
			_presenter = presenter;		
			InitializeComponent();
            InitializeDisplay();
            _presenter.RegisterView(this, Resource.ResourceManager);
		}

		#region IER7ValidationControlView Members

		public event EventHandler<PropertyChangedEventArgs> ER7Validation_PropertyChanged;
		/// <summary>
		/// Re-raised with the model as sender, not this control, so handlers can tell which model
		/// changed.
		/// </summary>
		void er7Validation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnER7Validation_PropertyChanged(sender, e);
		}

        public event EventHandler<EventArgs> BrowseProfile_Clicked;
        void btnBrowseProfile_Click(object sender, System.EventArgs e)
        {
            OnBrowseProfile_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the conformance tab shown only while the checkbox is ticked; if that tab was
        /// selected when it is unticked, the selection moves to HL7. Invalidate repaints the tab
        /// strip so the hidden tab disappears at once.
        /// </summary>
        void ckUseMessageConformance_CheckedChanged(object sender, EventArgs e)
        {
            tabPageMessageConformance.Displayed = ckUseMessageConformance.Checked;
            if (!ckUseMessageConformance.Checked && ValidationType == ValidationType.MessageConformance)
            {
                ValidationType = ValidationType.HL7;
            }
            tabControlValidation.Invalidate();
        }

        void ckUseExpectedMessageCount_CheckedChanged(object sender, EventArgs e)
        {
            // The count box only takes input while its checkbox is ticked, matching its designer
            // default of disabled.
            txtExpectedMessageCount.Enabled = ckUseExpectedMessageCount.Checked;
        }

        /// <summary>
        /// A user tab switch reaches the same three steps as the ValidationType setter: the result
        /// pane is hidden for comparison, the filter links are re-evaluated, and listeners are
        /// told.
        /// </summary>
        void tabControlValidation_SelectedIndexChanged(object sender, EventArgs e)
        {
            sptMain.Panel2Collapsed = ValidationType == ValidationType.MessageComparison;
            ManageFilterVisibility();
            OnValidationType_Changed(EventArgs.Empty);
        }

        public event EventHandler<EventArgs> ValidationType_Changed;
        public ValidationType ValidationType
        {
            get
            {
                // The tab is the only store of this value; any selected tab other than comparison
                // or conformance, including none, reads as HL7.
                if (tabControlValidation.SelectedTab == tabPageMessageComparison)
                {
                    return ValidationType.MessageComparison;
                }
                else if (tabControlValidation.SelectedTab == tabPageMessageConformance)
                {
                    return ValidationType.MessageConformance;
                }
                else
                {
                    return ValidationType.HL7;
                }
            }
            set
            {
                if (value == ValidationType.MessageComparison)
                {
                    tabControlValidation.SelectedTab = tabPageMessageComparison;    
                }
                else if (value == ValidationType.MessageConformance)
                {
                    tabControlValidation.SelectedTab = tabPageMessageConformance;
                }
                else
                {
                    tabControlValidation.SelectedTab = tabPageHL7Validation; ;
                }
                // Reads the getter back, so the collapse follows whichever tab ended up selected.
                sptMain.Panel2Collapsed = ValidationType == ValidationType.MessageComparison;
                ManageFilterVisibility();
                OnValidationType_Changed(EventArgs.Empty);
            }
        }

        public BasicAdvancedMode BasicAdvancedMode
        {
            set
            {
                // Shows the link that switches to the other mode: Basic shows only the advanced
                // link, Advanced only the basic link.
                btnAdvancedFilter.Visible = value == BasicAdvancedMode.Basic;
                btnBasicFilter.Visible = value == BasicAdvancedMode.Advanced;
            }
        }

        public event EventHandler<Almevan.Shared.ObjectEventArgs> BasicAdvancedFiltering_Clicked;
        void btnBasicFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnBasicAdvancedFiltering_Clicked(new Almevan.Shared.ObjectEventArgs(BasicAdvancedMode.Basic));
        }

        void btnAdvancedFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnBasicAdvancedFiltering_Clicked(new Almevan.Shared.ObjectEventArgs(BasicAdvancedMode.Advanced));
        }

        public BaseValidationDetailModel ValidationDetail
        {
            get
            {
                return _validationDetail;
            }
            set
            {
                // Every assignment, null included, first drops the old bindings before binding the
                // new model.
                _validationDetail = value;
                ResetValidationDetailBindings();
            }
        }

        public ER7ValidationModel ER7Validation
        {
            get
            {
                return _er7Validation;
            }
            set
            {
                // Unsubscribing the old model first keeps a replaced model from still raising
                // ER7Validation_PropertyChanged through this view.
                if (_er7Validation != null)
                {
                    _er7Validation.PropertyChanged -= new PropertyChangedEventHandler(er7Validation_PropertyChanged);
                }

                _er7Validation = value;

                if (_er7Validation != null)
                {
                    _er7Validation.PropertyChanged += new PropertyChangedEventHandler(er7Validation_PropertyChanged);
                }
            }
        }

        public bool FilterModeAvailable
        {
            set
            {
                _filterModeAvailable = value;
                // Visibility depends on both this flag and the selected tab, so it is recomputed
                // whenever either changes.
                ManageFilterVisibility();
            }
            get
            {
                return _filterModeAvailable;
            }
        }

        /// <summary>
        /// These Show* methods hand creation to NavigationManager and return the presenter it
        /// builds; the tab and list controls get this control as parent, while editors and
        /// selectors get TopForm.
        /// </summary>
        public DataFilterControlPresenter ShowHL7ValidationControl(bool isReadOnly)
        {
            return NavigationManager.Instance.ShowDataFilterControl(this, isReadOnly);
        }

        public MessageValidationControlPresenter ShowMessageConformanceControl()
        {
            return NavigationManager.Instance.ShowMessageValidationControl(this);
        }

        public MessageGapAnalysisControlPresenter ShowMessageComparisonControl(Almevan.Shared.HL7.UI.Presentation.MessageGapAnalysisConfigModel data)
        {
            return NavigationManager.Instance.ShowMessageGapAnalysisControl(this, data);
        }

        #region Create

        internal void AddHL7ValidationControl(Control newControl)
        {
            tabPageHL7Validation.SuspendLayout();

            // The children are copied to a list first because disposing a control removes it from
            // its parent's collection while it is being walked; Clear then empties whatever is
            // left.
            foreach (Control oldControl in tabPageHL7Validation.Controls.OfType<Control>().ToList())
            {
                oldControl.Dispose();
            }

            tabPageHL7Validation.Controls.Clear();

            // Null is allowed and leaves the tab page empty.
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageHL7Validation.Controls.Add(newControl);
            }

            tabPageHL7Validation.ResumeLayout();
        }

        /// <summary>
        /// Same replace-dispose-add sequence as AddHL7ValidationControl, for the conformance tab.
        /// </summary>
        internal void AddMessageConformanceControl(Control newControl)
        {
            tabPageMessageConformance.SuspendLayout();

            foreach (Control oldControl in tabPageMessageConformance.Controls.OfType<Control>().ToList())
            {
                oldControl.Dispose();
            }

            tabPageMessageConformance.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageMessageConformance.Controls.Add(newControl);
            }

            tabPageMessageConformance.ResumeLayout();
        }

        /// <summary>
        /// Same sequence again for the comparison tab.
        /// </summary>
        internal void AddMessageComparisonControl(Control newControl)
        {
            tabPageMessageComparison.SuspendLayout();

            foreach (Control oldControl in tabPageMessageComparison.Controls.OfType<Control>().ToList())
            {
                oldControl.Dispose();
            }

            tabPageMessageComparison.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageMessageComparison.Controls.Add(newControl);
            }

            tabPageMessageComparison.ResumeLayout();
        }

        /// <summary>
        /// Same sequence for the result group box under the tabs.
        /// </summary>
        internal void AddMessageListControl(Control newControl)
        {
            panLastResult.SuspendLayout();

            foreach (Control oldControl in panLastResult.Controls.OfType<Control>().ToList())
            {
                oldControl.Dispose();
            }

            panLastResult.Controls.Clear();

            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panLastResult.Controls.Add(newControl);
            }

            panLastResult.ResumeLayout();
        }
        #endregion

		#region Select

        public LogMessageListControlPresenter ShowMessageListControl(bool isReadOnly)
		{
            return NavigationManager.Instance.ShowMessageListControl(this, isReadOnly);
		}

		public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
		{						
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7MessageEditor(TopForm, data);
		}		

		public SelectMessagePresenter ShowSelectMessage(string selectedSpecificationId)
		{           
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowSelectMessage(TopForm, selectedSpecificationId);
		}            

        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, String title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(TopForm, data, selectedGenerator, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(TopForm, data);
        }

        public HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data)
        {
            return Almevan.Shared.HL7.UI.NavigationManager.Instance.ShowHL7ReferenceSelector(data, TopForm);
        }
		#endregion

        void pagResults_Page_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            OnResults_SelectionChanged(e);
        }
        public event EventHandler<PageSelectionChangedEventArgs> Results_SelectionChanged;

		#endregion

		#region Event Delegators

		/// <summary>
		/// Each On* method raises its event only when something is subscribed; all but the
		/// model-change one pass this control as sender.
		/// </summary>
		protected void OnER7Validation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (ER7Validation_PropertyChanged != null)
				ER7Validation_PropertyChanged(sender, e);
		}

        protected void OnBrowseProfile_Clicked(EventArgs e)
        {
            if (BrowseProfile_Clicked != null)
                BrowseProfile_Clicked(this, e);
        }

        protected void OnValidationType_Changed(EventArgs e)
        {
            if (ValidationType_Changed != null)
                ValidationType_Changed(this, e);
        }

        protected void OnBasicAdvancedFiltering_Clicked(Almevan.Shared.ObjectEventArgs e)
        {
            if (BasicAdvancedFiltering_Clicked != null)
                BasicAdvancedFiltering_Clicked(this, e);
        }

        protected void OnResults_SelectionChanged(PageSelectionChangedEventArgs e)
        {
            if (Results_SelectionChanged != null)
                Results_SelectionChanged(this, e);
        }
		#endregion		

		#region Display	
        /// <summary>
        /// Going through the FilterModeAvailable setter, not the field, also updates the filter
        /// links. The pager stays hidden until a definition with more than one execution is bound.
        /// </summary>
        private void InitializeDisplay()
        {
            FilterModeAvailable = true;
            pagResults.Visible = false;
        }

        private void ClearValidationDetailBindings()
        {
            // Under Mono the cleared bindings would go on writing the boxes' next values into the task shown before.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { lblProfile, ckUseMessageConformance, ckUseExpectedMessageCount, txtExpectedMessageCount });
            lblProfile.DataBindings.Clear();
            ckUseMessageConformance.DataBindings.Clear();
            ckUseExpectedMessageCount.DataBindings.Clear();
            txtExpectedMessageCount.DataBindings.Clear();
        }

        private void ResetValidationDetailBindings()
        {
            // Clearing first keeps bindings to a previous model from lingering when a model is
            // replaced or set to null; with null nothing is rebound.
            ClearValidationDetailBindings();

            if (ValidationDetail != null)
            {
                pagResults.Visible = false;

                // Resource keys end in the model's TaskType name, so each task type needs its own
                // key for each caption.
                ckUseMessageConformance.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblTestElementType_ER7ValidationControl_MessageConformance_" + ValidationDetail.TaskType.ToString());
                ckUseExpectedMessageCount.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblTestElementType_ER7ValidationControl_ExpectedMessage_" + ValidationDetail.TaskType.ToString());

                // DataSourceUpdateMode.Never keeps the profile label one-way: the model's
                // SpecificationName is shown but never written back.
                lblProfile.DataBindings.Add("Text", ValidationDetail, "SpecificationName", false, DataSourceUpdateMode.Never);

                if (ValidationDetail is ValidationDefinitionDetailModel)
                {
                    ValidationDefinitionDetailModel validationDetailModel = ValidationDetail as ValidationDefinitionDetailModel;
                    // OnPropertyChanged writes each tick or keystroke into the model at once, not
                    // when focus leaves the control.
                    ckUseMessageConformance.DataBindings.Add("Checked", ValidationDetail, "UseMessageConformanceValidation", false, DataSourceUpdateMode.OnPropertyChanged);
                    ckUseExpectedMessageCount.DataBindings.Add("Checked", ValidationDetail, "UseExpectedMessageCount", false, DataSourceUpdateMode.OnPropertyChanged);
                    txtExpectedMessageCount.DataBindings.Add("Text", ValidationDetail, "ExpectedMessageCount", false, DataSourceUpdateMode.OnPropertyChanged);
                    panLastResult.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblTestElementType_ValidationDefinitionDetail_ResultTab_" + ValidationDetail.TaskType.ToString());

                    // The pager appears only with at least two executions. With three, TotalPage
                    // and CurrentPage both become 3, so the newest execution is the one shown.
                    if (validationDetailModel.TaskDefinition != null && validationDetailModel.TaskDefinition.ContainsTaskExecution && validationDetailModel.TaskDefinition.TaskExecutions.Count > 1)
                    {
                        //Prevent selection changed event to fire
                        pagResults.Page_SelectionChanged -= new EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);

                        // Setting the pages while the handler is detached keeps this programmatic
                        // change from reaching the presenter as Results_SelectionChanged.
                        pagResults.Visible = true;
                        pagResults.TotalPage = validationDetailModel.TaskDefinition.TaskExecutions.Count;
                        pagResults.CurrentPage = validationDetailModel.TaskDefinition.TaskExecutions.Count;
                        
                        pagResults.Page_SelectionChanged += new EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);
                    }
                }
                else
                {
                    // A model that is not a definition hides the profile, conformance and count
                    // settings and turns off the filter links.
                    FilterModeAvailable = false;
                    lblBrowseProfile.Visible = false;
                    flpBrowseProfile.Visible = false;
                    ckUseMessageConformance.Visible = false;
                    flpExpectedMessageCount.Visible = false;

                    bool hl7ValidationTypeIsSelected = ValidationDetail.ContainsActiveHL7Validation;
                    bool messageConformanceValidationTypeIsSelected = ValidationDetail.ContainsActiveMessageConformanceValidation;
                    bool messageComparisonValidationTypeIsSelected = ValidationDetail.ContainsActiveMessageComparisonValidation;
                    tabPageHL7Validation.Displayed = hl7ValidationTypeIsSelected;
                    tabPageMessageConformance.Displayed = messageConformanceValidationTypeIsSelected;
                    tabPageMessageComparison.Displayed = messageComparisonValidationTypeIsSelected;

                    if (hl7ValidationTypeIsSelected || messageConformanceValidationTypeIsSelected || messageComparisonValidationTypeIsSelected)
                    {
                        // The first active type wins in the order HL7, conformance, comparison:
                        // with conformance and comparison active but not HL7, conformance is
                        // selected. This goes through the ValidationType setter, so
                        // ValidationType_Changed is raised.
                        ValidationType = hl7ValidationTypeIsSelected ? ValidationType.HL7 : messageConformanceValidationTypeIsSelected ? ValidationType.MessageConformance : ValidationType.MessageComparison;
                        sptMain.Panel1Collapsed = false;
                    }
                    else
                    {
                        // With no active type the whole tab area is collapsed, leaving only the
                        // result pane.
                        sptMain.Panel1Collapsed = true;
                    }

                    panLastResult.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblTestElementType_ValidationExecutionDetail_ResultTab_" + ValidationDetail.TaskType.ToString());
                }
            }
        }

        private void ManageFilterVisibility()
        {
            // Filter links show only on the HL7 tab and only while filtering is available;
            // choosing the conformance tab hides them even with FilterModeAvailable true.
            flpFilterMode.Visible = FilterModeAvailable && ValidationType == ValidationType.HL7;
        } 
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Detaches every handler hooked in InitializeComponent, the model subscription and the
        /// presenter registration before disposing the children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Any exception thrown during this cleanup is discarded, so components and the
                    // base class are still disposed.
                    ClearValidationDetailBindings();
                    btnBrowseProfile.Click -= new EventHandler(btnBrowseProfile_Click);
                    ckUseMessageConformance.CheckedChanged -= new EventHandler(ckUseMessageConformance_CheckedChanged);
                    ckUseExpectedMessageCount.CheckedChanged -= new EventHandler(ckUseExpectedMessageCount_CheckedChanged);
                    tabControlValidation.SelectedIndexChanged -= new EventHandler(tabControlValidation_SelectedIndexChanged);
                    btnBasicFilter.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnBasicFilter_LinkClicked);
                    btnAdvancedFilter.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnAdvancedFilter_LinkClicked);
                    pagResults.Page_SelectionChanged -= new EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);

                    if (_er7Validation != null)
                    {
                        _er7Validation.PropertyChanged -= new PropertyChangedEventHandler(er7Validation_PropertyChanged);
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the top table holds the profile row, the conformance checkbox and the
        /// expected-count row; the horizontal split has the validation tabs and filter links above
        /// and the result group below; the pager docks at the bottom. sptMain is added to Controls
        /// before the pager and the table, so its Fill dock takes only the space those two leave.
        /// The conformance tab starts hidden and the count box disabled, matching their unticked
        /// checkboxes.
        /// </summary>
        private void InitializeComponent()
        {
            tlpConfiguration = new TableLayoutPanel();
            lblBrowseProfile = new Label();
            flpBrowseProfile = new FlowLayoutPanel();
            lblProfile = new Label();
            btnBrowseProfile = new CommonActionButton();
            flpExpectedMessageCount = new FlowLayoutPanel();
            ckUseExpectedMessageCount = new CxCheckBox();
            txtExpectedMessageCount = new TextBox();
            ckUseMessageConformance = new CxCheckBox();
            sptMain = new SplitContainer();
            flpFilterMode = new FlowLayoutPanel();
            btnBasicFilter = new Almevan.Shared.UI.LinkLabel();
            btnAdvancedFilter = new Almevan.Shared.UI.LinkLabel();
            tabControlValidation = new Almevan.Shared.UI.TabControl();
            tabPageHL7Validation = new Almevan.Shared.UI.TabPage();
            tabPageMessageConformance = new Almevan.Shared.UI.TabPage();
            tabPageMessageComparison = new Almevan.Shared.UI.TabPage();
            panLastResult = new GroupBox();
            pagResults = new PageControl();
            tlpConfiguration.SuspendLayout();
            flpBrowseProfile.SuspendLayout();
            ((ISupportInitialize)btnBrowseProfile).BeginInit();
            flpExpectedMessageCount.SuspendLayout();
            sptMain.Panel1.SuspendLayout();
            sptMain.Panel2.SuspendLayout();
            sptMain.SuspendLayout();
            flpFilterMode.SuspendLayout();
            tabControlValidation.SuspendLayout();
            SuspendLayout();
            // 
            // tlpConfiguration
            // 
            tlpConfiguration.AccessibleName = "tlpConfiguration";
            tlpConfiguration.AutoSize = true;
            tlpConfiguration.ColumnCount = 2;
            tlpConfiguration.ColumnStyles.Add(new ColumnStyle());
            tlpConfiguration.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpConfiguration.Controls.Add(lblBrowseProfile, 0, 0);
            tlpConfiguration.Controls.Add(flpBrowseProfile, 1, 0);
            tlpConfiguration.Controls.Add(flpExpectedMessageCount, 1, 2);
            tlpConfiguration.Controls.Add(ckUseMessageConformance, 1, 1);
            tlpConfiguration.Dock = DockStyle.Top;
            tlpConfiguration.Location = new Point(0, 0);
            tlpConfiguration.Name = "tlpConfiguration";
            tlpConfiguration.Padding = new Padding(0, 0, 0, 8);
            tlpConfiguration.RowCount = 3;
            tlpConfiguration.RowStyles.Add(new RowStyle());
            tlpConfiguration.RowStyles.Add(new RowStyle());
            tlpConfiguration.RowStyles.Add(new RowStyle());
            tlpConfiguration.Size = new Size(697, 79);
            tlpConfiguration.TabIndex = 0;
            // 
            // lblBrowseProfile
            // 
            lblBrowseProfile.AccessibleName = "lblBrowseProfile";
            lblBrowseProfile.Anchor = AnchorStyles.Left;
            lblBrowseProfile.AutoSize = true;
            lblBrowseProfile.Location = new Point(3, 4);
            lblBrowseProfile.Name = "lblBrowseProfile";
            lblBrowseProfile.Size = new Size(39, 13);
            lblBrowseProfile.TabIndex = 0;
            lblBrowseProfile.Text = "Profile:";
            // 
            // flpBrowseProfile
            // 
            flpBrowseProfile.AccessibleName = "flpBrowseProfile";
            flpBrowseProfile.AutoSize = true;
            flpBrowseProfile.Controls.Add(lblProfile);
            flpBrowseProfile.Controls.Add(btnBrowseProfile);
            flpBrowseProfile.Location = new Point(45, 0);
            flpBrowseProfile.Margin = new Padding(0);
            flpBrowseProfile.Name = "flpBrowseProfile";
            flpBrowseProfile.Size = new Size(99, 22);
            flpBrowseProfile.TabIndex = 1;
            // 
            // lblProfile
            // 
            lblProfile.AccessibleName = "lblProfile";
            lblProfile.Anchor = AnchorStyles.Left;
            lblProfile.AutoSize = true;
            lblProfile.Location = new Point(3, 4);
            lblProfile.Name = "lblProfile";
            lblProfile.Size = new Size(71, 13);
            lblProfile.TabIndex = 0;
            lblProfile.Text = "HL7 v2.6.cxp";
            // 
            // btnBrowseProfile
            // 
            btnBrowseProfile.AccessibleName = "btnBrowseProfile";
            btnBrowseProfile.ActionType = CommonActionType.Browse;
            btnBrowseProfile.Location = new Point(77, 0);
            btnBrowseProfile.Margin = new Padding(0);
            btnBrowseProfile.Name = "btnBrowseProfile";
            btnBrowseProfile.Padding = new Padding(3);
            btnBrowseProfile.Size = new Size(22, 22);
            btnBrowseProfile.SizeMode = PictureBoxSizeMode.AutoSize;
            btnBrowseProfile.TabIndex = 1;
            btnBrowseProfile.TabStop = false;
            btnBrowseProfile.ToolTipDuration = 1500;
            btnBrowseProfile.Click += new EventHandler(btnBrowseProfile_Click);
            // 
            // flpExpectedMessageCount
            // 
            flpExpectedMessageCount.AccessibleName = "flpExpectedMessageCount";
            flpExpectedMessageCount.AutoSize = true;
            flpExpectedMessageCount.Controls.Add(ckUseExpectedMessageCount);
            flpExpectedMessageCount.Controls.Add(txtExpectedMessageCount);
            flpExpectedMessageCount.Location = new Point(45, 45);
            flpExpectedMessageCount.Margin = new Padding(0);
            flpExpectedMessageCount.Name = "flpExpectedMessageCount";
            flpExpectedMessageCount.Size = new Size(195, 26);
            flpExpectedMessageCount.TabIndex = 2;
            // 
            // ckUseExpectedMessageCount
            // 
            ckUseExpectedMessageCount.AccessibleName = "ckUseExpectedMessageCount";
            ckUseExpectedMessageCount.Anchor = AnchorStyles.Left;
            ckUseExpectedMessageCount.AutoSize = true;
            ckUseExpectedMessageCount.Location = new Point(3, 4);
            ckUseExpectedMessageCount.Margin = new Padding(3, 3, 0, 3);
            ckUseExpectedMessageCount.Name = "ckUseExpectedMessageCount";
            ckUseExpectedMessageCount.Size = new Size(149, 17);
            ckUseExpectedMessageCount.TabIndex = 4;
            ckUseExpectedMessageCount.Text = "Expected message count:";
            ckUseExpectedMessageCount.UseVisualStyleBackColor = true;
            ckUseExpectedMessageCount.CheckedChanged += new EventHandler(ckUseExpectedMessageCount_CheckedChanged);
            // 
            // txtExpectedMessageCount
            // 
            txtExpectedMessageCount.AccessibleName = "txtExpectedMessageCount";
            txtExpectedMessageCount.Anchor = AnchorStyles.Left;
            txtExpectedMessageCount.Enabled = false;
            txtExpectedMessageCount.Location = new Point(152, 3);
            txtExpectedMessageCount.Margin = new Padding(0, 3, 3, 3);
            txtExpectedMessageCount.Name = "txtExpectedMessageCount";
            txtExpectedMessageCount.Size = new Size(40, 20);
            txtExpectedMessageCount.TabIndex = 5;
            // 
            // ckUseMessageConformance
            // 
            ckUseMessageConformance.AccessibleName = "ckUseMessageConformance";
            ckUseMessageConformance.AutoSize = true;
            ckUseMessageConformance.Location = new Point(48, 25);
            ckUseMessageConformance.Name = "ckUseMessageConformance";
            ckUseMessageConformance.Size = new Size(198, 17);
            ckUseMessageConformance.TabIndex = 3;
            ckUseMessageConformance.Text = "Validate message conforms to profile";
            ckUseMessageConformance.UseVisualStyleBackColor = true;
            ckUseMessageConformance.CheckedChanged += new EventHandler(ckUseMessageConformance_CheckedChanged);
            // 
            // sptMain
            // 
            sptMain.AccessibleName = "sptMain";
            sptMain.Dock = DockStyle.Fill;
            sptMain.Location = new Point(0, 79);
            sptMain.Name = "sptMain";
            sptMain.Orientation = Orientation.Horizontal;
            sptMain.Panel1.Controls.Add(flpFilterMode);
            sptMain.Panel1.Controls.Add(tabControlValidation);
            sptMain.Panel2.Controls.Add(panLastResult);
            sptMain.Size = new Size(697, 506);
            sptMain.SplitterDistance = 227;
            sptMain.TabIndex = 1;
            // 
            // flpFilterMode
            // 
            flpFilterMode.AccessibleName = "flpFilterMode";
            flpFilterMode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            flpFilterMode.AutoSize = true;
            flpFilterMode.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flpFilterMode.Controls.Add(btnBasicFilter);
            flpFilterMode.Controls.Add(btnAdvancedFilter);
            flpFilterMode.FlowDirection = FlowDirection.RightToLeft;
            flpFilterMode.Location = new Point(533, 11);
            flpFilterMode.Name = "flpFilterMode";
            flpFilterMode.Size = new Size(161, 13);
            flpFilterMode.TabIndex = 0;
            // 
            // btnBasicFilter
            // 
            btnBasicFilter.AccessibleName = "btnBasicFilter";
            btnBasicFilter.ActiveLinkColor = Color.FromArgb(144, 180, 62);
            btnBasicFilter.AutoSize = true;
            btnBasicFilter.DisabledLinkColor = Color.FromArgb(208, 202, 194);
            btnBasicFilter.LinkBehavior = LinkBehavior.HoverUnderline;
            btnBasicFilter.LinkColor = Color.FromArgb(22, 116, 178);
            btnBasicFilter.Location = new Point(95, 0);
            btnBasicFilter.Name = "btnBasicFilter";
            btnBasicFilter.Size = new Size(63, 13);
            btnBasicFilter.TabIndex = 0;
            btnBasicFilter.TabStop = true;
            btnBasicFilter.Text = "Basic Mode";
            btnBasicFilter.VisitedLinkColor = Color.FromArgb(51, 153, 255);
            btnBasicFilter.LinkClicked += new LinkLabelLinkClickedEventHandler(btnBasicFilter_LinkClicked);
            // 
            // btnAdvancedFilter
            // 
            btnAdvancedFilter.AccessibleName = "btnAdvancedFilter";
            btnAdvancedFilter.ActiveLinkColor = Color.FromArgb(144, 180, 62);
            btnAdvancedFilter.AutoSize = true;
            btnAdvancedFilter.DisabledLinkColor = Color.FromArgb(208, 202, 194);
            btnAdvancedFilter.LinkBehavior = LinkBehavior.HoverUnderline;
            btnAdvancedFilter.LinkColor = Color.FromArgb(22, 116, 178);
            btnAdvancedFilter.Location = new Point(3, 0);
            btnAdvancedFilter.Name = "btnAdvancedFilter";
            btnAdvancedFilter.Size = new Size(86, 13);
            btnAdvancedFilter.TabIndex = 1;
            btnAdvancedFilter.TabStop = true;
            btnAdvancedFilter.Text = "Advanced Mode";
            btnAdvancedFilter.VisitedLinkColor = Color.FromArgb(51, 153, 255);
            btnAdvancedFilter.LinkClicked += new LinkLabelLinkClickedEventHandler(btnAdvancedFilter_LinkClicked);
            // 
            // tabControlValidation
            // 
            tabControlValidation.AccessibleName = "tabControlValidation";
            tabControlValidation.Controls.Add(tabPageHL7Validation);
            tabControlValidation.Controls.Add(tabPageMessageConformance);
            tabControlValidation.Controls.Add(tabPageMessageComparison);
            tabControlValidation.Dock = DockStyle.Fill;
            tabControlValidation.Location = new Point(0, 0);
            tabControlValidation.Margin = new Padding(0);
            tabControlValidation.Name = "tabControlValidation";
            tabControlValidation.SelectedIndex = 0;
            tabControlValidation.SelectedTab = tabPageHL7Validation;
            tabControlValidation.Size = new Size(697, 227);
            tabControlValidation.TabIndex = 0;
            tabControlValidation.Text = "tabControl1";
            tabControlValidation.SelectedIndexChanged += new EventHandler(tabControlValidation_SelectedIndexChanged);
            // 
            // tabPageHL7Validation
            // 
            tabPageHL7Validation.AccessibleName = "tabPageHL7Validation";
            tabPageHL7Validation.BackColor = Color.White;
            tabPageHL7Validation.Displayed = true;
            tabPageHL7Validation.Dock = DockStyle.Fill;
            tabPageHL7Validation.ImageIndex = -1;
            tabPageHL7Validation.IsHighlighted = false;
            tabPageHL7Validation.Location = new Point(4, 30);
            tabPageHL7Validation.Name = "tabPageHL7Validation";
            tabPageHL7Validation.Size = new Size(689, 193);
            tabPageHL7Validation.TabIndex = 0;
            tabPageHL7Validation.Text = "Segment/Field Validation";
            // 
            // tabPageMessageConformance
            // 
            tabPageMessageConformance.AccessibleName = "tabPageMessageConformance";
            tabPageMessageConformance.BackColor = Color.White;
            tabPageMessageConformance.Displayed = false;
            tabPageMessageConformance.Dock = DockStyle.Fill;
            tabPageMessageConformance.ImageIndex = -1;
            tabPageMessageConformance.IsHighlighted = false;
            tabPageMessageConformance.Location = new Point(4, 30);
            tabPageMessageConformance.Name = "tabPageMessageConformance";
            tabPageMessageConformance.Size = new Size(689, 206);
            tabPageMessageConformance.TabIndex = 1;
            tabPageMessageConformance.Text = "Message Conformance";
            // 
            // tabPageMessageComparison
            // 
            tabPageMessageComparison.AccessibleName = "tabPageMessageComparison";
            tabPageMessageComparison.BackColor = Color.White;
            tabPageMessageComparison.Displayed = true;
            tabPageMessageComparison.Dock = DockStyle.Fill;
            tabPageMessageComparison.ImageIndex = -1;
            tabPageMessageComparison.IsHighlighted = false;
            tabPageMessageComparison.Location = new Point(4, 30);
            tabPageMessageComparison.Name = "tabPageMessageComparison";
            tabPageMessageComparison.Size = new Size(689, 206);
            tabPageMessageComparison.TabIndex = 2;
            tabPageMessageComparison.Text = "Message Comparison";
            // 
            // panLastResult
            // 
            panLastResult.AccessibleName = "panLastResult";
            panLastResult.Dock = DockStyle.Fill;
            panLastResult.Location = new Point(0, 0);
            panLastResult.Name = "panLastResult";
            panLastResult.Size = new Size(697, 275);
            panLastResult.TabIndex = 0;
            panLastResult.TabStop = false;
            panLastResult.Text = "Sample Result to Validate";
            // 
            // pagResults
            // 
            pagResults.AccessibleName = "pagResults";
            pagResults.AfterSizeChangedEnabled = false;
            pagResults.BackColor = Color.White;
            pagResults.CurrentPage = 1;
            pagResults.Dock = DockStyle.Bottom;
            pagResults.Location = new Point(0, 585);
            pagResults.Margin = new Padding(0);
            pagResults.Name = "pagResults";
            pagResults.Padding = new Padding(0, 3, 0, 0);
            pagResults.PageLabel = "";
            pagResults.Size = new Size(697, 27);
            pagResults.TabIndex = 1;
            pagResults.TotalPage = 1234;
            pagResults.Page_SelectionChanged += new EventHandler<PageSelectionChangedEventArgs>(pagResults_Page_SelectionChanged);
            // 
            // ER7ValidationControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(sptMain);
            Controls.Add(pagResults);
            Controls.Add(tlpConfiguration);
            Name = "ER7ValidationControl";
            Size = new Size(697, 612);
            tlpConfiguration.ResumeLayout(false);
            tlpConfiguration.PerformLayout();
            flpBrowseProfile.ResumeLayout(false);
            flpBrowseProfile.PerformLayout();
            ((ISupportInitialize)btnBrowseProfile).EndInit();
            flpExpectedMessageCount.ResumeLayout(false);
            flpExpectedMessageCount.PerformLayout();
            sptMain.Panel1.ResumeLayout(false);
            sptMain.Panel1.PerformLayout();
            sptMain.Panel2.ResumeLayout(false);
            sptMain.ResumeLayout(false);
            flpFilterMode.ResumeLayout(false);
            flpFilterMode.PerformLayout();
            tabControlValidation.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
	}
}
