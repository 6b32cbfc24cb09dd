/*
 * A WinForms view for a presenter that edits or displays a validation task, with tabs for X-Path
 * validation and message conformance above a results area. The presenter registers itself in the
 * constructor, sets the detail and model properties, and builds child controls through the Show*
 * methods, which it then places with the Add* methods. User actions are turned into the view's
 * events for the presenter to handle. Assigning ValidationDetail rebinds the profile label and
 * conformance checkbox and, depending on the detail's concrete type, shows an editable definition
 * layout or a read-only execution layout.
 */
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.Test.Shared.Presentation;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Test.Shared
{
    public class XMLValidationControl : BaseControl, IXMLValidationControlView
    {
        #region Private Variables
        /// <summary>
        /// Kept so the view can unregister itself from the presenter when disposed.
        /// </summary>
        private XMLValidationControlPresenter _presenter;
        private BaseValidationDetailModel _validationDetail;
        private XMLValidationModel _xmlValidation;
        /// <summary>
        /// Backing value for FilterModeAvailable, which together with the selected tab decides
        /// whether the basic/advanced filter links are shown.
        /// </summary>
        private bool _filterModeAvailable;
        #endregion

        #region Public Events

        /// <summary>
        /// Raised with the model as sender, not this control, so handlers can tell which model
        /// changed.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> XMLValidation_PropertyChanged;
        public event EventHandler<EventArgs> BrowseProfile_Clicked;
        public event EventHandler<EventArgs> ValidationType_Changed;
        /// <summary>
        /// The ObjectEventArgs carries the BasicAdvancedMode the user asked to switch to.
        /// </summary>
        public event EventHandler<ObjectEventArgs> BasicAdvancedFiltering_Clicked;
        public event EventHandler<PageSelectionChangedEventArgs> Results_SelectionChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// The designer controls must exist before InitializeDisplay touches them, and registration
        /// comes last so the presenter works on a fully built view.
        /// </summary>
        public XMLValidationControl(XMLValidationControlPresenter presenter)
            :base()
        {
            _presenter = presenter;
            InitializeComponent();
            InitializeDisplay();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Event Handlers
        private void xmlValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnXMLValidation_PropertyChanged(sender, e);
        }
        void btnBrowseProfile_Click(object sender, EventArgs e)
        {
            OnBrowseProfile_Clicked(EventArgs.Empty);
        }
        /// <summary>
        /// Checking the box reveals the conformance tab; unchecking it while that tab is selected
        /// moves back to the XML tab through the ValidationType setter, which also raises
        /// ValidationType_Changed.
        /// </summary>
        void ckUseMessageConformance_CheckedChanged(object sender, EventArgs e)
        {
            tabPageMessageConformance.Displayed = ckUseMessageConformance.Checked;
            if(!ckUseMessageConformance.Checked && ValidationType == BusinessObject.ValidationType.MessageConformance)
            {
                ValidationType = BusinessObject.ValidationType.XML;
            }
            // Forces the tab strip to repaint after a page's Displayed flag changes.
            tabControlValidation.Invalidate();
        }
        void tabControlValidation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filter links apply only to the XML tab, so visibility is recomputed before listeners
            // learn of the new type.
            ManageFilterVisibility();
            OnValidationType_Changed(e);
        }
        void btnBasicFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnBasicAdvancedFiltering_Clicked(new ObjectEventArgs(BasicAdvancedMode.Basic));
        }
        void btnAdvancedFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnBasicAdvancedFiltering_Clicked(new ObjectEventArgs(BasicAdvancedMode.Advanced));
        }
        void pagResults_Page_SelectionChanged(object sender, PageSelectionChangedEventArgs e)
        {
            OnResults_SelectionChanged(e);
        }

        #endregion

        #region View Members

        /// <summary>
        /// The selected tab is the source of truth: only the conformance page maps to
        /// MessageConformance, and any other selection, including none, reads as XML.
        /// </summary>
        public BusinessObject.ValidationType ValidationType
        {
            get
            {
                BusinessObject.ValidationType result;
                if (tabControlValidation.SelectedTab == tabPageMessageConformance)
                {
                    result = BusinessObject.ValidationType.MessageConformance;
                }
                else
                {
                    result = BusinessObject.ValidationType.XML;
                }
                return result;
            }
            set
            {
                // Any value other than MessageConformance selects the XML page.
                if(value == BusinessObject.ValidationType.MessageConformance)
                {
                    tabControlValidation.SelectedTab = tabPageMessageConformance;
                }
                else
                {
                    tabControlValidation.SelectedTab = tabPageXMLValidation;
                }
                ManageFilterVisibility();
                OnValidationType_Changed(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the link that switches to the other mode: Basic shows the advanced link and hides
        /// the basic one, Advanced does the reverse, and any other value hides both.
        /// </summary>
        public BasicAdvancedMode BasicAdvancedMode
        {
            set
            {
                btnAdvancedFilter.Visible = (value == BasicAdvancedMode.Basic);
                btnBasicFilter.Visible = (value == BasicAdvancedMode.Advanced);
            }
        }

        public BaseValidationDetailModel ValidationDetail
        {
            get
            {
                return _validationDetail;
            }
            set
            {
                // Rebinding runs on every assignment, even when the same instance is set again.
                _validationDetail = value;
                ResetValidationDetailBindings();
            }
        }

        public XMLValidationModel XMLValidation
        {
            get
            {
                return _xmlValidation;
            }
            set
            {
                // Detaching from the previous model first ensures only the current model forwards
                // PropertyChanged; reassigning the same instance leaves exactly one subscription.
                if(_xmlValidation != null)
                {
                    _xmlValidation.PropertyChanged -= xmlValidation_PropertyChanged;
                }
                _xmlValidation = value;
                if(_xmlValidation != null)
                {
                    _xmlValidation.PropertyChanged += xmlValidation_PropertyChanged;
                }
            }
        }

        public bool FilterModeAvailable
        {
            get
            {
                return _filterModeAvailable;
            }
            set
            {
                _filterModeAvailable = value;
                ManageFilterVisibility();
            }
        }

        /// <summary>
        /// These helpers delegate to the NavigationManager singleton; the first three pass this
        /// control as host, while the last two pass TopForm instead.
        /// </summary>
        public DataFilterControlPresenter ShowXMLValidationControl(bool isReadOnly)
        {
            return NavigationManager.Instance.ShowDataFilterControl(this, isReadOnly);
        }
        public MessageValidationControlPresenter ShowMessageConformanceControl()
        {
            return NavigationManager.Instance.ShowMessageValidationControl(this);
        }

        public MessageListControlPresenter ShowMessageListControl(bool isReadOnly)
        {
            return NavigationManager.Instance.ShowMessageListControl(this, isReadOnly);
        }
        public GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title)
        {
            return NavigationManager.Instance.ShowGeneratorsDetail(this.TopForm, data, selectedGenerator, title);
        }

        public TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data)
        {
            return NavigationManager.Instance.ShowCriteriaEditor(this.TopForm, data);
        }
        #endregion

        #region Public Members

        /// <summary>
        /// Replaces the XML page's content: existing children are disposed, and a null argument
        /// simply leaves the page empty.
        /// </summary>
        internal void AddXMLValidationControl(DataFilterControl newControl)
        {
            tabPageXMLValidation.SuspendLayout();
            // ToList takes a snapshot because disposing a child removes it from the Controls
            // collection being enumerated.
            foreach(var element in this.tabPageXMLValidation.Controls.OfType<Control>().ToList())
            {
                element.Dispose();
            }
            tabPageXMLValidation.Controls.Clear();
            if(newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageXMLValidation.Controls.Add(newControl);        
            }
            // SuspendLayout and ResumeLayout batch the removal and docking into a single layout
            // pass.
            tabPageXMLValidation.ResumeLayout();
        }

        /// <summary>
        /// Same replace-and-dispose sequence as AddXMLValidationControl, applied to the conformance
        /// page and accepting any Control.
        /// </summary>
        internal void AddMessageConformanceControl(Control newControl)
        {
            tabPageMessageConformance.SuspendLayout();
            foreach(var element in this.tabPageMessageConformance.Controls.OfType<Control>().ToList())
            {
                element.Dispose();
            }
            tabPageMessageConformance.Controls.Clear();
            if(newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                tabPageMessageConformance.Controls.Add(newControl);
            }
            tabPageMessageConformance.ResumeLayout();
        }

        /// <summary>
        /// Same replace-and-dispose sequence, applied to the results group box that sits above the
        /// pager.
        /// </summary>
        internal void AddMessageListControl(Control newControl)
        {
            panLastResult.SuspendLayout();
            foreach(var element in this.panLastResult.Controls.OfType<Control>().ToList())
            {
                element.Dispose();
            }
            panLastResult.Controls.Clear();
            if(newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panLastResult.Controls.Add(newControl);
            }
            panLastResult.ResumeLayout();
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// The null check skips raising when nobody has subscribed; the original sender is passed
        /// through unchanged.
        /// </summary>
        protected void OnXMLValidation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (XMLValidation_PropertyChanged != null)
            {
                XMLValidation_PropertyChanged(sender, e);
            }
        }

        protected void OnBrowseProfile_Clicked(EventArgs e)
        {
            if (BrowseProfile_Clicked != null)
            {
                BrowseProfile_Clicked(this, e);
            }
        }
        protected void OnValidationType_Changed(EventArgs e)
        {
            if (ValidationType_Changed != null)
            {
                ValidationType_Changed(this, e);
            }
        }

        protected void OnBasicAdvancedFiltering_Clicked(ObjectEventArgs e)
        {
            if (BasicAdvancedFiltering_Clicked != null)
            {
                BasicAdvancedFiltering_Clicked(this, e);
            }
        }
        protected void OnResults_SelectionChanged(PageSelectionChangedEventArgs e)
        {
            if (Results_SelectionChanged != null)
            {
                Results_SelectionChanged(this, e);
            }
        }
        #endregion

        #region UI Functions
        /// <summary>
        /// Runs before the presenter registers, so the filter links start visible only if the XML
        /// tab is selected.
        /// </summary>
        private void InitializeDisplay()
        {
            FilterModeAvailable = true;
            pagResults.Visible = false;
        }

        private void ClearValidationDetailBindings()
        {
            // Under Mono the cleared bindings would go on writing the boxes' next values into the task shown before.
            Almevan.Shared.UI.Util.FormUtil.StopBindings(new Control[] { lblProfile, ckUseMessageConformance });
            lblProfile.DataBindings.Clear();
            ckUseMessageConformance.DataBindings.Clear();
        }

        /// <summary>
        /// Existing bindings are cleared first because adding a second binding to the same control
        /// property throws in WinForms.
        /// </summary>
        private void ResetValidationDetailBindings()
        {
            ClearValidationDetailBindings();
            if(ValidationDetail != null)
            {
                pagResults.Visible = false;
                // Resource keys are built by appending TaskType to a fixed prefix, so each task
                // type needs its own resource entry.
                ckUseMessageConformance.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblTestElementType_XMLValidationControl_MessageConformance_" + ValidationDetail.TaskType);
                // Never means the label only reads SpecificationNameXml and never writes back to
                // the model.
                lblProfile.DataBindings.Add("Text", ValidationDetail, "SpecificationNameXml", false, DataSourceUpdateMode.Never);
                if (ValidationDetail is ValidationDefinitionDetailModel)
                {
                    var detail = (ValidationDefinitionDetailModel)ValidationDetail;
                    // OnPropertyChanged pushes each tick straight into the model, and the same
                    // tick fires the CheckedChanged handler that shows or hides the conformance
                    // tab.
                    ckUseMessageConformance.DataBindings.Add("Checked", ValidationDetail, "UseMessageConformanceValidation", false, DataSourceUpdateMode.OnPropertyChanged);
                    panLastResult.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblTestElementType_ValidationDefinitionDetail_ResultTab_" + ValidationDetail.TaskType);
                    // The pager appears only when there is more than one execution; otherwise it
                    // stays hidden from the earlier reset.
                    if (detail.TaskDefinition != null && detail.TaskDefinition.ContainsTaskExecution && detail.TaskDefinition.TaskExecutions.Count > 1)
                    {
                        // The handler is detached while TotalPage and CurrentPage are set, so this
                        // setup does not raise Results_SelectionChanged.
                        pagResults.Page_SelectionChanged -= pagResults_Page_SelectionChanged;

                        pagResults.Visible = true;
                        pagResults.TotalPage = detail.TaskDefinition.TaskExecutions.Count;
                        // Opens on the newest execution; for example, three executions give
                        // TotalPage 3 and CurrentPage 3.
                        pagResults.CurrentPage = detail.TaskDefinition.TaskExecutions.Count;

                        pagResults.Page_SelectionChanged += pagResults_Page_SelectionChanged;
                    }
                }
                else
                {
                    // Any other detail type gets a read-only layout: profile browsing, the
                    // conformance checkbox and the filter links are hidden.
                    FilterModeAvailable = false;
                    lblBrowseProfile.Visible = false;
                    flpBrowseProfile.Visible = false;
                    ckUseMessageConformance.Visible = false;
                    var hasActiveXMLValidation = ValidationDetail.ContainsActiveXMLValidation;
                    var hasActiveMessageConformanceValidation = ValidationDetail.ContainsActiveMessageConformanceValidation;
                    tabPageXMLValidation.Displayed = hasActiveXMLValidation;
                    tabPageMessageConformance.Displayed = hasActiveMessageConformanceValidation;
                    if((hasActiveXMLValidation || hasActiveMessageConformanceValidation))
                    {
                        // XML wins when both validations are active; for example, with XML
                        // inactive and conformance active, the conformance tab is selected.
                        ValidationType = hasActiveXMLValidation ? BusinessObject.ValidationType.XML : BusinessObject.ValidationType.MessageConformance;
                    }
                    else
                    {
                        // With neither validation active, the tab area is collapsed so only the
                        // results panel remains.
                        sptMain.Panel1Collapsed = true;
                    }
                    panLastResult.Text = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblTestElementType_ValidationExecutionDetail_ResultTab_" + ValidationDetail.TaskType);
                }
                
            }
        }

        private void ManageFilterVisibility()
        {
            // For example, with FilterModeAvailable true but the conformance tab selected, the
            // links are hidden.
            flpFilterMode.Visible = FilterModeAvailable && ValidationType == BusinessObject.ValidationType.XML;
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Bindings, handlers and the presenter link are released before the components and the
        /// base class are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Releasing the bindings first stops the checkbox from writing into the detail
                    // model while the control is torn down.
                    ClearValidationDetailBindings();

                    btnBrowseProfile.Click -= btnBrowseProfile_Click;
                    ckUseMessageConformance.CheckedChanged -= ckUseMessageConformance_CheckedChanged;
                    tabControlValidation.SelectedIndexChanged -= tabControlValidation_SelectedIndexChanged;
                    btnBasicFilter.LinkClicked -= btnBasicFilter_LinkClicked;
                    btnAdvancedFilter.LinkClicked -= btnAdvancedFilter_LinkClicked;

                    pagResults.Page_SelectionChanged -= pagResults_Page_SelectionChanged;
                    if(_xmlValidation != null)
                    {
                        _xmlValidation.PropertyChanged -= xmlValidation_PropertyChanged;
                    }
                    if(_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // La désinscription des events n'est pas obligatoire.
                }

                // This runs outside the try block, so a failure while detaching handlers cannot
                // skip disposing the designer components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpConfiguration;
        private System.Windows.Forms.Label lblBrowseProfile;
        private System.Windows.Forms.FlowLayoutPanel flpBrowseProfile;
        private System.Windows.Forms.Label lblProfile;
        private Almevan.Shared.UI.CommonActionButton btnBrowseProfile;
        private Almevan.Shared.UI.CxCheckBox ckUseMessageConformance;
        /// <summary>
        /// The top panel holds the validation tabs with the filter links anchored over them; the
        /// bottom panel holds the results group box and the pager.
        /// </summary>
        private System.Windows.Forms.SplitContainer sptMain;
        /// <summary>
        /// The conformance page starts with Displayed false and is revealed only through the
        /// checkbox handler or the execution layout.
        /// </summary>
        private Almevan.Shared.UI.TabControl tabControlValidation;
        private Almevan.Shared.UI.TabPage tabPageXMLValidation;
        private Almevan.Shared.UI.TabPage tabPageMessageConformance;
        private System.Windows.Forms.GroupBox panLastResult;
        private System.Windows.Forms.FlowLayoutPanel flpFilterMode;
        private Almevan.Shared.UI.LinkLabel btnBasicFilter;
        private Almevan.Shared.UI.LinkLabel btnAdvancedFilter;
        private Almevan.Shared.UI.PageControl pagResults;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpConfiguration = new System.Windows.Forms.TableLayoutPanel();
            this.lblBrowseProfile = new System.Windows.Forms.Label();
            this.flpBrowseProfile = new System.Windows.Forms.FlowLayoutPanel();
            this.lblProfile = new System.Windows.Forms.Label();
            this.btnBrowseProfile = new Almevan.Shared.UI.CommonActionButton();
            this.ckUseMessageConformance = new Almevan.Shared.UI.CxCheckBox();
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.flpFilterMode = new System.Windows.Forms.FlowLayoutPanel();
            this.btnBasicFilter = new Almevan.Shared.UI.LinkLabel();
            this.btnAdvancedFilter = new Almevan.Shared.UI.LinkLabel();
            this.tabControlValidation = new Almevan.Shared.UI.TabControl();
            this.tabPageXMLValidation = new Almevan.Shared.UI.TabPage();
            this.tabPageMessageConformance = new Almevan.Shared.UI.TabPage();
            this.panLastResult = new System.Windows.Forms.GroupBox();
            this.pagResults = new Almevan.Shared.UI.PageControl();
            this.tlpConfiguration.SuspendLayout();
            this.flpBrowseProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseProfile)).BeginInit();
            this.sptMain.Panel1.SuspendLayout();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.flpFilterMode.SuspendLayout();
            this.tabControlValidation.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpConfiguration
            // 
            this.tlpConfiguration.AccessibleName = "tlpConfiguration";
            this.tlpConfiguration.AutoSize = true;
            this.tlpConfiguration.ColumnCount = 2;
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpConfiguration.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpConfiguration.Controls.Add(this.lblBrowseProfile, 0, 0);
            this.tlpConfiguration.Controls.Add(this.flpBrowseProfile, 1, 0);
            this.tlpConfiguration.Controls.Add(this.ckUseMessageConformance, 1, 1);
            this.tlpConfiguration.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpConfiguration.Location = new System.Drawing.Point(0, 0);
            this.tlpConfiguration.Name = "tlpConfiguration";
            this.tlpConfiguration.Padding = new System.Windows.Forms.Padding(0, 0, 0, 8);
            this.tlpConfiguration.RowCount = 2;
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpConfiguration.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpConfiguration.Size = new System.Drawing.Size(697, 53);
            this.tlpConfiguration.TabIndex = 1;
            // 
            // lblBrowseProfile
            // 
            this.lblBrowseProfile.AccessibleName = "lblBrowseProfile";
            this.lblBrowseProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblBrowseProfile.AutoSize = true;
            this.lblBrowseProfile.Location = new System.Drawing.Point(3, 4);
            this.lblBrowseProfile.Name = "lblBrowseProfile";
            this.lblBrowseProfile.Size = new System.Drawing.Size(39, 13);
            this.lblBrowseProfile.TabIndex = 0;
            this.lblBrowseProfile.Text = "Profile:";
            // 
            // flpBrowseProfile
            // 
            this.flpBrowseProfile.AccessibleName = "flpBrowseProfile";
            this.flpBrowseProfile.AutoSize = true;
            this.flpBrowseProfile.Controls.Add(this.lblProfile);
            this.flpBrowseProfile.Controls.Add(this.btnBrowseProfile);
            this.flpBrowseProfile.Location = new System.Drawing.Point(45, 0);
            this.flpBrowseProfile.Margin = new System.Windows.Forms.Padding(0);
            this.flpBrowseProfile.Name = "flpBrowseProfile";
            this.flpBrowseProfile.Size = new System.Drawing.Size(174, 22);
            this.flpBrowseProfile.TabIndex = 1;
            // 
            // lblProfile
            // 
            this.lblProfile.AccessibleName = "lblProfile";
            this.lblProfile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblProfile.AutoSize = true;
            this.lblProfile.Location = new System.Drawing.Point(3, 4);
            this.lblProfile.Name = "lblProfile";
            this.lblProfile.Size = new System.Drawing.Size(146, 13);
            this.lblProfile.TabIndex = 0;
            this.lblProfile.Text = "CCD (Continuity of Care).cxpx";
            // 
            // btnBrowseProfile
            // 
            this.btnBrowseProfile.AccessibleName = "btnBrowseProfile";
            this.btnBrowseProfile.ActionType = Almevan.Shared.UI.Presentation.CommonActionType.Browse;
            this.btnBrowseProfile.Location = new System.Drawing.Point(152, 0);
            this.btnBrowseProfile.Margin = new System.Windows.Forms.Padding(0);
            this.btnBrowseProfile.Name = "btnBrowseProfile";
            this.btnBrowseProfile.Padding = new System.Windows.Forms.Padding(3);
            this.btnBrowseProfile.Size = new System.Drawing.Size(22, 22);
            this.btnBrowseProfile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.btnBrowseProfile.TabIndex = 1;
            this.btnBrowseProfile.TabStop = false;
            this.btnBrowseProfile.ToolTipDuration = 1500;
            this.btnBrowseProfile.Click += new System.EventHandler(this.btnBrowseProfile_Click);
            // 
            // ckUseMessageConformance
            // 
            this.ckUseMessageConformance.AccessibleName = "ckUseMessageConformance";
            this.ckUseMessageConformance.AutoSize = true;
            this.ckUseMessageConformance.Location = new System.Drawing.Point(48, 25);
            this.ckUseMessageConformance.Name = "ckUseMessageConformance";
            this.ckUseMessageConformance.Size = new System.Drawing.Size(198, 17);
            this.ckUseMessageConformance.TabIndex = 3;
            this.ckUseMessageConformance.Text = "Validate message conforms to profile";
            this.ckUseMessageConformance.UseVisualStyleBackColor = true;
            this.ckUseMessageConformance.CheckedChanged += new System.EventHandler(this.ckUseMessageConformance_CheckedChanged);
            // 
            // sptMain
            // 
            this.sptMain.AccessibleName = "sptMain";
            this.sptMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sptMain.Location = new System.Drawing.Point(0, 53);
            this.sptMain.Name = "sptMain";
            this.sptMain.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // sptMain.Panel1
            // 
            this.sptMain.Panel1.Controls.Add(this.flpFilterMode);
            this.sptMain.Panel1.Controls.Add(this.tabControlValidation);
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.panLastResult);
            this.sptMain.Panel2.Controls.Add(this.pagResults);
            this.sptMain.Size = new System.Drawing.Size(697, 559);
            this.sptMain.SplitterDistance = 232;
            this.sptMain.TabIndex = 2;
            // 
            // flpFilterMode
            // 
            this.flpFilterMode.AccessibleName = "flpFilterMode";
            this.flpFilterMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flpFilterMode.AutoSize = true;
            this.flpFilterMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpFilterMode.Controls.Add(this.btnBasicFilter);
            this.flpFilterMode.Controls.Add(this.btnAdvancedFilter);
            this.flpFilterMode.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpFilterMode.Location = new System.Drawing.Point(532, 11);
            this.flpFilterMode.Name = "flpFilterMode";
            this.flpFilterMode.Size = new System.Drawing.Size(161, 13);
            this.flpFilterMode.TabIndex = 1;
            // 
            // btnBasicFilter
            // 
            this.btnBasicFilter.AccessibleName = "btnBasicFilter";
            this.btnBasicFilter.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnBasicFilter.AutoSize = true;
            this.btnBasicFilter.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnBasicFilter.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnBasicFilter.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnBasicFilter.Location = new System.Drawing.Point(95, 0);
            this.btnBasicFilter.Name = "btnBasicFilter";
            this.btnBasicFilter.Size = new System.Drawing.Size(63, 13);
            this.btnBasicFilter.TabIndex = 0;
            this.btnBasicFilter.TabStop = true;
            this.btnBasicFilter.Text = "Basic Mode";
            this.btnBasicFilter.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnBasicFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBasicFilter_LinkClicked);
            // 
            // btnAdvancedFilter
            // 
            this.btnAdvancedFilter.AccessibleName = "btnAdvancedFilter";
            this.btnAdvancedFilter.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnAdvancedFilter.AutoSize = true;
            this.btnAdvancedFilter.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnAdvancedFilter.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnAdvancedFilter.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnAdvancedFilter.Location = new System.Drawing.Point(3, 0);
            this.btnAdvancedFilter.Name = "btnAdvancedFilter";
            this.btnAdvancedFilter.Size = new System.Drawing.Size(86, 13);
            this.btnAdvancedFilter.TabIndex = 1;
            this.btnAdvancedFilter.TabStop = true;
            this.btnAdvancedFilter.Text = "Advanced Mode";
            this.btnAdvancedFilter.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnAdvancedFilter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnAdvancedFilter_LinkClicked);
            // 
            // tabControlValidation
            // 
            this.tabControlValidation.AccessibleName = "tabControlValidation";
            this.tabControlValidation.Controls.Add(this.tabPageXMLValidation);
            this.tabControlValidation.Controls.Add(this.tabPageMessageConformance);
            this.tabControlValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlValidation.Location = new System.Drawing.Point(0, 0);
            this.tabControlValidation.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlValidation.Name = "tabControlValidation";
            this.tabControlValidation.SelectedIndex = 0;
            this.tabControlValidation.SelectedTab = this.tabPageXMLValidation;
            this.tabControlValidation.Size = new System.Drawing.Size(697, 232);
            this.tabControlValidation.TabIndex = 0;
            this.tabControlValidation.Text = "tabControl1";
            this.tabControlValidation.SelectedIndexChanged += new System.EventHandler(this.tabControlValidation_SelectedIndexChanged);
            // 
            // tabPageXMLValidation
            // 
            this.tabPageXMLValidation.AccessibleName = "tabPageXMLValidation";
            this.tabPageXMLValidation.BackColor = System.Drawing.Color.White;
            this.tabPageXMLValidation.Displayed = true;
            this.tabPageXMLValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageXMLValidation.ImageIndex = -1;
            this.tabPageXMLValidation.IsHighlighted = false;
            this.tabPageXMLValidation.Location = new System.Drawing.Point(4, 30);
            this.tabPageXMLValidation.Name = "tabPageXMLValidation";
            this.tabPageXMLValidation.Size = new System.Drawing.Size(689, 198);
            this.tabPageXMLValidation.TabIndex = 0;
            this.tabPageXMLValidation.Text = "X-Path Validation";
            // 
            // tabPageMessageConformance
            // 
            this.tabPageMessageConformance.AccessibleName = "tabPageMessageConformance";
            this.tabPageMessageConformance.BackColor = System.Drawing.Color.White;
            this.tabPageMessageConformance.Displayed = false;
            this.tabPageMessageConformance.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageMessageConformance.ImageIndex = -1;
            this.tabPageMessageConformance.IsHighlighted = false;
            this.tabPageMessageConformance.Location = new System.Drawing.Point(4, 30);
            this.tabPageMessageConformance.Name = "tabPageMessageConformance";
            this.tabPageMessageConformance.Size = new System.Drawing.Size(701, 201);
            this.tabPageMessageConformance.TabIndex = 1;
            this.tabPageMessageConformance.Text = "Message Conformance";
            // 
            // panLastResult
            // 
            this.panLastResult.AccessibleName = "panLastResult";
            this.panLastResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panLastResult.Location = new System.Drawing.Point(0, 0);
            this.panLastResult.Name = "panLastResult";
            this.panLastResult.Size = new System.Drawing.Size(697, 296);
            this.panLastResult.TabIndex = 0;
            this.panLastResult.TabStop = false;
            this.panLastResult.Text = "Sample Message to Validate";
            // 
            // pagResults
            // 
            this.pagResults.AccessibleName = "pagResults";
            this.pagResults.AfterSizeChangedEnabled = false;
            this.pagResults.BackColor = System.Drawing.Color.White;
            this.pagResults.CurrentPage = 0;
            this.pagResults.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagResults.Location = new System.Drawing.Point(0, 296);
            this.pagResults.Name = "pagResults";
            this.pagResults.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pagResults.PageLabel = "";
            this.pagResults.Size = new System.Drawing.Size(697, 27);
            this.pagResults.TabIndex = 1;
            this.pagResults.TotalPage = 1234;
            this.pagResults.Page_SelectionChanged += new System.EventHandler<Almevan.Shared.UI.Presentation.PageSelectionChangedEventArgs>(this.pagResults_Page_SelectionChanged);
            // 
            // XMLValidationControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Controls.Add(this.tlpConfiguration);
            this.Name = "XMLValidationControl";
            this.Size = new System.Drawing.Size(697, 612);
            this.tlpConfiguration.ResumeLayout(false);
            this.tlpConfiguration.PerformLayout();
            this.flpBrowseProfile.ResumeLayout(false);
            this.flpBrowseProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnBrowseProfile)).EndInit();
            this.sptMain.Panel1.ResumeLayout(false);
            this.sptMain.Panel1.PerformLayout();
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.flpFilterMode.ResumeLayout(false);
            this.flpFilterMode.PerformLayout();
            this.tabControlValidation.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
