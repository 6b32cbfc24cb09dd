/*
 * A WinForms panel that shows a message field's expected definition beside its current, editable
 * definition, along with the data values flagged for that field. The user can change the current
 * data type, maximum length, usage, name and description. The constructor stores the selection
 * model and the presenter, builds the child controls, and then registers with the presenter.
 * DisplayInfos binds every control to the model's Selection object and colours the labels whose
 * expected and current values differ. The "new data type", "view messages" and OK clicks are only
 * relayed as public events. Dispose removes the bindings and handlers and unregisters from the
 * presenter.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Acts as the view half of a presenter pair. It holds no decision logic: the presenter pushes
    /// lists in through the DataTypes and FlaggedDataValues setters, and it learns about user
    /// actions through the three events.
    /// </summary>
    public class ReverseEngineeringDataTypeSelectorControl : BaseControl, IReverseEngineeringDataTypeSelectorControlView
    {
        #region Members

        /// <summary>
        /// Set once in the constructor. Dispose calls UnregisterView on it and then sets it to
        /// null, so the presenter is released exactly once.
        /// </summary>
        private ReverseEngineeringDataTypeSelectorControlPresenter _presenter;
        /// <summary>
        /// Its Selection supplies every property name bound in ResetAllBinding. While it is null,
        /// DisplayInfos only clears the controls and binds nothing.
        /// </summary>
        private ReverseEngineeringDataTypeSelectionModel _reverseEngineeringDataTypeSelection;
        private IContainer components;
        private Almevan.Shared.UI.TabControl tabExpectedDataType;
        private Almevan.Shared.UI.TabPage tabExpectedDataTypePage;
        private Label lblExpectedDataType;
        private Label lblExpectedFieldNameValue;
        private Label lblExpectedFieldName;
        private Label lblExpectedUsageValue;
        private Label lblExpectedUsage;
        private Label lblExpectedMaxLengthValue;
        private Label lblExpectedMaxLength;
        private Label lblExpectedDataTypeValue;
        private Label lblDescription;
        private Label lblExpectedFieldPosition;
        private Almevan.Shared.UI.TabControl tabCurrentDataType;
        private Almevan.Shared.UI.TabPage tabCurrentDataTypePage;
        private Almevan.Shared.UI.TabControl tabFlaggedDataValues;
        private Almevan.Shared.UI.TabPage tabFlaggedDataValuesPage;
        private ComboBox cbxCurrentUsage;
        private NumericUpDown numCurrentMaxLength;
        private ComboBox cbxCurrentDataType;
        private TextBox txtCurrentFieldName;
        private Label lblCurrentFieldPosition;
        private Label lblCurrentUsage;
        private Label lblCurrentMaxLength;
        private Label lblCurrentDataType;
        private Label lblCurrentFieldName;
        private Label lblExpectedFieldDescription;
        private TextBox txtCurrentFieldDescription;
        private Label lblCurrentFieldDescription;
        private TextBox txtExpectedFieldDescription;
        private Label lblUsagePrecision;
        private CheckBox chkDontAskMeAgain;
        private Almevan.Shared.UI.Button btnOk;
        private CxListView lstFlaggedDataValues;
        private ColumnHeader colValues;
        private ColumnHeader colOccurrences;
        private Almevan.Shared.UI.LinkLabel btnViewMessages;
        private Almevan.Shared.UI.LinkLabel btnNewDataType;
        private MultipartLabel lblCurrentElement;
        private Label lblFlaggedDataValues;

        #endregion

        #region Events

        /// <summary>
        /// Raised through the protected On… methods with the clicked link label or button as
        /// sender. If nothing is subscribed, a click has no effect.
        /// </summary>
        public event EventHandler<EventArgs> NewDataType_Clicked;
        public event EventHandler<EventArgs> ViewMessages_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// The model is stored before InitializeComponent, and RegisterView runs last. Anything the
        /// presenter does through the view's properties during registration therefore finds the
        /// child controls already created.
        /// </summary>
        public ReverseEngineeringDataTypeSelectorControl(ReverseEngineeringDataTypeSelectorControlPresenter presenter, ReverseEngineeringDataTypeSelectionModel data)
        {
            this.ReverseEngineeringDataTypeSelection = data;

            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Almevan.Conformance.Shared.Resources.Resource.ResourceManager);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Relays the link click as NewDataType_Clicked. The LinkLabelLinkClickedEventArgs passes
        /// through as plain EventArgs.
        /// </summary>
        private void btnNewDataType_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnNewDataType_Clicked(sender, e);
        }

        private void btnViewMessages_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnViewMessages_Clicked(sender, e);
        }

        /// <summary>
        /// Relays the OK button click as Ok_Clicked. This control does not close or save anything
        /// itself.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }



        #endregion
        #region Public properties

        public ReverseEngineeringDataTypeSelectionModel ReverseEngineeringDataTypeSelection
        {
            get { return _reverseEngineeringDataTypeSelection; }
            set { _reverseEngineeringDataTypeSelection = value; }
        }

        /// <summary>
        /// Read live from the checkbox on each access, so it reflects the box's state at the moment
        /// of the call.
        /// </summary>
        public bool DontAskMeAgain
        {
            get { return chkDontAskMeAgain.Checked; }
        }

        /// <summary>
        /// Appends rows and never clears the list, so setting it twice shows duplicate rows. Each
        /// pair becomes a row of key and count text, for example ("ABC", 3) gives the cells "ABC"
        /// and "3". A null list throws NullReferenceException in the foreach.
        /// </summary>
        public List<KeyValuePair<string, int>> FlaggedDataValues
        {
            set
            {
                foreach (var kv in value)
                    lstFlaggedDataValues.Items.Add(new ListViewItem(new string[] { kv.Key, kv.Value.ToString() }));
            }
        }

        /// <summary>
        /// The getter uses "as", so it returns null when the combo's DataSource is anything other
        /// than a List&lt;FieldDefinition&gt;. The setter's ValueMember "DataType" is the value
        /// compared against CurrentDataType by the SelectedValue binding in ResetAllBinding.
        /// </summary>
        public List<FieldDefinition> DataTypes
        {
            get
            {
                return cbxCurrentDataType.DataSource as List<FieldDefinition>;
            }
            set
            {
                cbxCurrentDataType.DataSource = value;
                cbxCurrentDataType.DisplayMember = "DataTypeAndName";
                cbxCurrentDataType.ValueMember = "DataType";
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Builds one display-name/value pair for each UsageType enum value and makes it the usage
        /// combo's source, so SelectedValue holds a UsageType. Its existing bindings are cleared
        /// first, which also drops the CurrentUsage binding. Call this before DisplayInfos, or the
        /// usage combo stays unbound until DisplayInfos runs again.
        /// </summary>
        public void InitializeDisplay()
        {
            // Initialize the Usage combo list.
            List<KeyValuePair<string, UsageType>> usages = new List<KeyValuePair<string, UsageType>>();

            foreach (UsageType item in Enum.GetValues(typeof(UsageType)))
            {
                usages.Add(new KeyValuePair<string, UsageType>(UsageTypeUtil.GetDisplayName(item), item));
            }

            cbxCurrentUsage.DataBindings.Clear();
            cbxCurrentUsage.DataSource = usages;
            cbxCurrentUsage.DisplayMember = "Key";
            cbxCurrentUsage.ValueMember = "Value";
        }

        /// <summary>
        /// Rebinds the whole panel to the current ReverseEngineeringDataTypeSelection. Call it
        /// again after replacing that model so the controls follow the new Selection.
        /// </summary>
        public void DisplayInfos()
        {
            this.ResetAllBinding();
        }

        /// <summary>
        /// Asks the NavigationManager singleton to open the related screen, with this control's
        /// TopForm as owner, and hands back that screen's presenter. The method is virtual so it
        /// can be overridden.
        /// </summary>
        public virtual ReverseEngineeringNonCompliantMessagePresenter ShowReverseEngineeringNonCompliantMessage()
        {
            return NavigationManager.Instance.ShowReverseEngineeringNonCompliantMessage(this.TopForm);
        }
        public virtual ReverseEngineeringDataTypeCreatorPresenter ShowReverseEngineeringDataTypeCreator()
        {
            return NavigationManager.Instance.ShowReverseEngineeringDataTypeCreator(this.TopForm);
        }

        #endregion
        #region Private and protected methods

        /// <summary>
        /// The null check means the event is raised only when at least one handler is attached.
        /// </summary>
        protected void OnNewDataType_Clicked(object sender, EventArgs e)
        {
            if (NewDataType_Clicked != null)
            {
                NewDataType_Clicked(sender, e);
            }
        }

        protected void OnViewMessages_Clicked(object sender, EventArgs e)
        {
            if (ViewMessages_Clicked != null)
            {
                ViewMessages_Clicked(sender, e);
            }
        }

        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Must clear every property that ResetAllBinding binds. Adding a second binding to the
        /// same control property throws ArgumentException, so a binding left here would make the
        /// next DisplayInfos fail. It also empties the multipart label, which would otherwise keep
        /// gaining parts on each rebind.
        /// </summary>
        private void ClearAllBinding()
        {
            lblCurrentElement.StringParts.Clear();

            lblCurrentFieldPosition.DataBindings.Clear();
            txtCurrentFieldName.DataBindings.Clear();
            txtCurrentFieldDescription.DataBindings.Clear();
            cbxCurrentDataType.DataBindings.Clear();
            numCurrentMaxLength.DataBindings.Clear();
            cbxCurrentUsage.DataBindings.Clear();
            lblUsagePrecision.DataBindings.Clear();
            lblFlaggedDataValues.DataBindings.Clear();
            lblDescription.DataBindings.Clear();
            lblExpectedFieldPosition.DataBindings.Clear();
            lblExpectedFieldNameValue.DataBindings.Clear();
            txtExpectedFieldDescription.DataBindings.Clear();
            lblExpectedDataTypeValue.DataBindings.Clear();
            lblExpectedMaxLengthValue.DataBindings.Clear();
            lblExpectedUsageValue.DataBindings.Clear();
        }

        /// <summary>
        /// Editable controls use OnPropertyChanged, so each edit is written into Selection right
        /// away. The rest use Never and are display-only. Formatting is off on every binding, so
        /// values reach the controls without format conversion.
        /// </summary>
        private void ResetAllBinding()
        {
            ClearAllBinding();

            if (_reverseEngineeringDataTypeSelection != null)
            {
                // The header shows the expected field position in the Group1 style, followed by
                // the progress text in the normal style.
                lblCurrentElement.StringParts.Add(new Almevan.Shared.StringPart(_reverseEngineeringDataTypeSelection.Selection.ExpectedFieldPosition, Almevan.Shared.StringPartType.Group1));
                lblCurrentElement.StringParts.Add(new Almevan.Shared.StringPart(_reverseEngineeringDataTypeSelection.Selection.Progress, Almevan.Shared.StringPartType.Normal));

                lblCurrentFieldPosition.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "CurrentFieldPosition", false, DataSourceUpdateMode.Never);
                txtCurrentFieldName.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "CurrentFieldName", false, DataSourceUpdateMode.OnPropertyChanged);
                txtCurrentFieldDescription.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "CurrentFieldDescription", false, DataSourceUpdateMode.OnPropertyChanged);
                cbxCurrentDataType.DataBindings.Add("SelectedValue", _reverseEngineeringDataTypeSelection.Selection, "CurrentDataType", false, DataSourceUpdateMode.OnPropertyChanged);
                numCurrentMaxLength.DataBindings.Add("Value", _reverseEngineeringDataTypeSelection.Selection, "CurrentMaxLength", false, DataSourceUpdateMode.OnPropertyChanged);
                cbxCurrentUsage.DataBindings.Add("SelectedValue", _reverseEngineeringDataTypeSelection.Selection, "CurrentUsage", false, DataSourceUpdateMode.OnPropertyChanged);
                lblUsagePrecision.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "UsagePrecision", false, DataSourceUpdateMode.Never);
                lblFlaggedDataValues.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "FlaggedDataValues", false, DataSourceUpdateMode.Never);
                lblDescription.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "Description", false, DataSourceUpdateMode.Never);
                lblExpectedFieldPosition.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "ExpectedFieldPosition", false, DataSourceUpdateMode.Never);
                lblExpectedFieldNameValue.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "ExpectedFieldName", false, DataSourceUpdateMode.Never);
                txtExpectedFieldDescription.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "ExpectedFieldDescription", false, DataSourceUpdateMode.Never);
                lblExpectedDataTypeValue.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "ExpectedDataType", false, DataSourceUpdateMode.Never);
                lblExpectedMaxLengthValue.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "ExpectedMaxLength", false, DataSourceUpdateMode.Never);
                lblExpectedUsageValue.DataBindings.Add("Text", _reverseEngineeringDataTypeSelection.Selection, "ExpectedUsage", false, DataSourceUpdateMode.Never);

                // For each of data type, max length and usage, a true Expected…Different flag
                // draws the current-side label in the highlighted colour and bold. A false flag
                // uses the enabled colour and keeps the existing font. For example, a differing
                // max length highlights lblCurrentMaxLength, while matching usage leaves
                // lblCurrentUsage plain.
                lblCurrentDataType.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedDataTypeDifferent ? BrandedColor.Element_Highlighted : BrandedColor.Element_Enabled;
                lblCurrentDataType.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedDataTypeDifferent ? new Font(lblCurrentDataType.Font, FontStyle.Bold) : lblCurrentDataType.Font;
                lblCurrentMaxLength.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedMaxLengthDifferent ? BrandedColor.Element_Highlighted : BrandedColor.Element_Enabled;
                lblCurrentMaxLength.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedMaxLengthDifferent ? new Font(lblCurrentMaxLength.Font, FontStyle.Bold) : lblCurrentMaxLength.Font;
                lblCurrentUsage.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedUsageDifferent ? BrandedColor.Element_Highlighted : BrandedColor.Element_Enabled;
                lblCurrentUsage.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedUsageDifferent ? new Font(lblCurrentUsage.Font, FontStyle.Bold) : lblCurrentUsage.Font;

                // The expected-side caption and value follow the same flags in reverse tone. When
                // the field differs they use the enabled colour and bold, so the mismatch reads on
                // both panels. When it matches they use the disabled colour so they recede.
                lblExpectedDataType.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedDataTypeDifferent ? BrandedColor.Element_Enabled : BrandedColor.Element_Disabled;
                lblExpectedDataType.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedDataTypeDifferent ? new Font(lblExpectedDataType.Font, FontStyle.Bold) : lblExpectedDataType.Font;
                lblExpectedDataTypeValue.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedDataTypeDifferent ? BrandedColor.Element_Enabled : BrandedColor.Element_Disabled;
                lblExpectedDataTypeValue.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedDataTypeDifferent ? new Font(lblExpectedDataTypeValue.Font, FontStyle.Bold) : lblExpectedDataTypeValue.Font;
                lblExpectedMaxLength.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedMaxLengthDifferent ? BrandedColor.Element_Enabled : BrandedColor.Element_Disabled;
                lblExpectedMaxLength.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedMaxLengthDifferent ? new Font(lblExpectedMaxLength.Font, FontStyle.Bold) : lblExpectedMaxLength.Font;
                lblExpectedMaxLengthValue.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedMaxLengthDifferent ? BrandedColor.Element_Enabled : BrandedColor.Element_Disabled;
                lblExpectedMaxLengthValue.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedMaxLengthDifferent ? new Font(lblExpectedMaxLengthValue.Font, FontStyle.Bold) : lblExpectedMaxLengthValue.Font;
                lblExpectedUsage.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedUsageDifferent ? BrandedColor.Element_Enabled : BrandedColor.Element_Disabled;
                lblExpectedUsage.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedUsageDifferent ? new Font(lblExpectedUsage.Font, FontStyle.Bold) : lblExpectedUsage.Font;
                lblExpectedUsageValue.ForeColor = _reverseEngineeringDataTypeSelection.Selection.ExpectedUsageDifferent ? BrandedColor.Element_Enabled : BrandedColor.Element_Disabled;
                lblExpectedUsageValue.Font = _reverseEngineeringDataTypeSelection.Selection.ExpectedUsageDifferent ? new Font(lblExpectedUsageValue.Font, FontStyle.Bold) : lblExpectedUsageValue.Font;
            }
        }
        /// <summary>
        /// Bindings are cleared and handlers detached before the presenter is unregistered, so no
        /// binding or event reaches a half-torn-down presenter. The empty catch lets a failure
        /// there still reach components.Dispose and base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearAllBinding();
                    btnNewDataType.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnNewDataType_LinkClicked);
                    btnViewMessages.LinkClicked -= new LinkLabelLinkClickedEventHandler(btnViewMessages_LinkClicked);
                    btnOk.Click -= new EventHandler(btnOk_Click);

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                        _presenter = null;
                    }

                    if (_reverseEngineeringDataTypeSelection != null)
                    {
                        _reverseEngineeringDataTypeSelection = null;
                    }
                }
                catch { }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls and nests them. The flagged-values list sits in its own tab control
        /// inside the current-data-type page, beside the expected page. Text, size and position
        /// come from the resource file under each control's name. The max-length spinner allows 0
        /// to 99999, and the two combos are drop-down lists, so only listed values can be chosen.
        /// Layout is suspended while children are added and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReverseEngineeringDataTypeSelectorControl));
            this.tabExpectedDataType = new Almevan.Shared.UI.TabControl();
            this.tabExpectedDataTypePage = new Almevan.Shared.UI.TabPage();
            this.txtExpectedFieldDescription = new System.Windows.Forms.TextBox();
            this.lblExpectedFieldDescription = new System.Windows.Forms.Label();
            this.lblExpectedFieldPosition = new System.Windows.Forms.Label();
            this.lblExpectedUsageValue = new System.Windows.Forms.Label();
            this.lblExpectedUsage = new System.Windows.Forms.Label();
            this.lblExpectedMaxLengthValue = new System.Windows.Forms.Label();
            this.lblExpectedMaxLength = new System.Windows.Forms.Label();
            this.lblExpectedDataTypeValue = new System.Windows.Forms.Label();
            this.lblExpectedDataType = new System.Windows.Forms.Label();
            this.lblExpectedFieldNameValue = new System.Windows.Forms.Label();
            this.lblExpectedFieldName = new System.Windows.Forms.Label();
            this.lstFlaggedDataValues = new Almevan.Shared.UI.CxListView(this.components);
            this.colValues = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colOccurrences = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.lblDescription = new System.Windows.Forms.Label();
            this.tabCurrentDataType = new Almevan.Shared.UI.TabControl();
            this.tabCurrentDataTypePage = new Almevan.Shared.UI.TabPage();
            this.lblFlaggedDataValues = new System.Windows.Forms.Label();
            this.lblCurrentElement = new Almevan.Shared.UI.MultipartLabel();
            this.btnNewDataType = new Almevan.Shared.UI.LinkLabel();
            this.btnViewMessages = new Almevan.Shared.UI.LinkLabel();
            this.lblUsagePrecision = new System.Windows.Forms.Label();
            this.txtCurrentFieldDescription = new System.Windows.Forms.TextBox();
            this.lblCurrentFieldDescription = new System.Windows.Forms.Label();
            this.tabFlaggedDataValues = new Almevan.Shared.UI.TabControl();
            this.tabFlaggedDataValuesPage = new Almevan.Shared.UI.TabPage();
            this.cbxCurrentUsage = new System.Windows.Forms.ComboBox();
            this.numCurrentMaxLength = new System.Windows.Forms.NumericUpDown();
            this.cbxCurrentDataType = new System.Windows.Forms.ComboBox();
            this.txtCurrentFieldName = new System.Windows.Forms.TextBox();
            this.lblCurrentFieldPosition = new System.Windows.Forms.Label();
            this.lblCurrentUsage = new System.Windows.Forms.Label();
            this.lblCurrentMaxLength = new System.Windows.Forms.Label();
            this.lblCurrentDataType = new System.Windows.Forms.Label();
            this.lblCurrentFieldName = new System.Windows.Forms.Label();
            this.chkDontAskMeAgain = new System.Windows.Forms.CheckBox();
            this.btnOk = new Almevan.Shared.UI.Button();
            this.tabExpectedDataType.SuspendLayout();
            this.tabExpectedDataTypePage.SuspendLayout();
            this.tabCurrentDataType.SuspendLayout();
            this.tabCurrentDataTypePage.SuspendLayout();
            this.tabFlaggedDataValues.SuspendLayout();
            this.tabFlaggedDataValuesPage.SuspendLayout();
            this.numCurrentMaxLength.BeginInit();
            this.SuspendLayout();
            // 
            // tabExpectedDataType
            // 
            resources.ApplyResources(this.tabExpectedDataType, "tabExpectedDataType");
            this.tabExpectedDataType.Controls.Add(this.tabExpectedDataTypePage);
            this.tabExpectedDataType.Name = "tabExpectedDataType";
            this.tabExpectedDataType.SelectedIndex = 0;
            this.tabExpectedDataType.SelectedTab = this.tabExpectedDataTypePage;
            // 
            // tabExpectedDataTypePage
            // 
            resources.ApplyResources(this.tabExpectedDataTypePage, "tabExpectedDataTypePage");
            this.tabExpectedDataTypePage.BackColor = System.Drawing.Color.White;
            this.tabExpectedDataTypePage.Controls.Add(this.txtExpectedFieldDescription);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedFieldDescription);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedFieldPosition);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedUsageValue);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedUsage);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedMaxLengthValue);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedMaxLength);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedDataTypeValue);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedDataType);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedFieldNameValue);
            this.tabExpectedDataTypePage.Controls.Add(this.lblExpectedFieldName);
            this.tabExpectedDataTypePage.Displayed = true;
            this.tabExpectedDataTypePage.ImageIndex = -1;
            this.tabExpectedDataTypePage.IsHighlighted = false;
            this.tabExpectedDataTypePage.Name = "tabExpectedDataTypePage";
            // 
            // txtExpectedFieldDescription
            // 
            resources.ApplyResources(this.txtExpectedFieldDescription, "txtExpectedFieldDescription");
            this.txtExpectedFieldDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.txtExpectedFieldDescription.Name = "txtExpectedFieldDescription";
            this.txtExpectedFieldDescription.ReadOnly = true;
            // 
            // lblExpectedFieldDescription
            // 
            resources.ApplyResources(this.lblExpectedFieldDescription, "lblExpectedFieldDescription");
            this.lblExpectedFieldDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedFieldDescription.Name = "lblExpectedFieldDescription";
            // 
            // lblExpectedFieldPosition
            // 
            resources.ApplyResources(this.lblExpectedFieldPosition, "lblExpectedFieldPosition");
            this.lblExpectedFieldPosition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedFieldPosition.Name = "lblExpectedFieldPosition";
            // 
            // lblExpectedUsageValue
            // 
            resources.ApplyResources(this.lblExpectedUsageValue, "lblExpectedUsageValue");
            this.lblExpectedUsageValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedUsageValue.Name = "lblExpectedUsageValue";
            // 
            // lblExpectedUsage
            // 
            resources.ApplyResources(this.lblExpectedUsage, "lblExpectedUsage");
            this.lblExpectedUsage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedUsage.Name = "lblExpectedUsage";
            // 
            // lblExpectedMaxLengthValue
            // 
            resources.ApplyResources(this.lblExpectedMaxLengthValue, "lblExpectedMaxLengthValue");
            this.lblExpectedMaxLengthValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedMaxLengthValue.Name = "lblExpectedMaxLengthValue";
            // 
            // lblExpectedMaxLength
            // 
            resources.ApplyResources(this.lblExpectedMaxLength, "lblExpectedMaxLength");
            this.lblExpectedMaxLength.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedMaxLength.Name = "lblExpectedMaxLength";
            // 
            // lblExpectedDataTypeValue
            // 
            resources.ApplyResources(this.lblExpectedDataTypeValue, "lblExpectedDataTypeValue");
            this.lblExpectedDataTypeValue.ForeColor = System.Drawing.Color.Black;
            this.lblExpectedDataTypeValue.Name = "lblExpectedDataTypeValue";
            // 
            // lblExpectedDataType
            // 
            resources.ApplyResources(this.lblExpectedDataType, "lblExpectedDataType");
            this.lblExpectedDataType.ForeColor = System.Drawing.Color.Black;
            this.lblExpectedDataType.Name = "lblExpectedDataType";
            // 
            // lblExpectedFieldNameValue
            // 
            resources.ApplyResources(this.lblExpectedFieldNameValue, "lblExpectedFieldNameValue");
            this.lblExpectedFieldNameValue.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedFieldNameValue.Name = "lblExpectedFieldNameValue";
            // 
            // lblExpectedFieldName
            // 
            resources.ApplyResources(this.lblExpectedFieldName, "lblExpectedFieldName");
            this.lblExpectedFieldName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblExpectedFieldName.Name = "lblExpectedFieldName";
            // 
            // lstFlaggedDataValues
            // 
            resources.ApplyResources(this.lstFlaggedDataValues, "lstFlaggedDataValues");
            this.lstFlaggedDataValues.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lstFlaggedDataValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colValues,
            this.colOccurrences});
            this.lstFlaggedDataValues.HideSelection = false;
            this.lstFlaggedDataValues.Name = "lstFlaggedDataValues";
            this.lstFlaggedDataValues.OwnerDraw = true;
            this.lstFlaggedDataValues.UseCompatibleStateImageBehavior = false;
            this.lstFlaggedDataValues.View = System.Windows.Forms.View.Details;
            // 
            // colValues
            // 
            resources.ApplyResources(this.colValues, "colValues");
            // 
            // colOccurrences
            // 
            resources.ApplyResources(this.colOccurrences, "colOccurrences");
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(2)))), ((int)(((byte)(3)))));
            this.lblDescription.Name = "lblDescription";
            // 
            // tabCurrentDataType
            // 
            resources.ApplyResources(this.tabCurrentDataType, "tabCurrentDataType");
            this.tabCurrentDataType.Controls.Add(this.tabCurrentDataTypePage);
            this.tabCurrentDataType.Name = "tabCurrentDataType";
            this.tabCurrentDataType.SelectedIndex = 0;
            this.tabCurrentDataType.SelectedTab = this.tabCurrentDataTypePage;
            // 
            // tabCurrentDataTypePage
            // 
            resources.ApplyResources(this.tabCurrentDataTypePage, "tabCurrentDataTypePage");
            this.tabCurrentDataTypePage.BackColor = System.Drawing.Color.White;
            this.tabCurrentDataTypePage.Controls.Add(this.lblFlaggedDataValues);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentElement);
            this.tabCurrentDataTypePage.Controls.Add(this.btnNewDataType);
            this.tabCurrentDataTypePage.Controls.Add(this.btnViewMessages);
            this.tabCurrentDataTypePage.Controls.Add(this.lblUsagePrecision);
            this.tabCurrentDataTypePage.Controls.Add(this.txtCurrentFieldDescription);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentFieldDescription);
            this.tabCurrentDataTypePage.Controls.Add(this.lblDescription);
            this.tabCurrentDataTypePage.Controls.Add(this.tabFlaggedDataValues);
            this.tabCurrentDataTypePage.Controls.Add(this.cbxCurrentUsage);
            this.tabCurrentDataTypePage.Controls.Add(this.numCurrentMaxLength);
            this.tabCurrentDataTypePage.Controls.Add(this.cbxCurrentDataType);
            this.tabCurrentDataTypePage.Controls.Add(this.txtCurrentFieldName);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentFieldPosition);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentUsage);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentMaxLength);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentDataType);
            this.tabCurrentDataTypePage.Controls.Add(this.lblCurrentFieldName);
            this.tabCurrentDataTypePage.Displayed = true;
            this.tabCurrentDataTypePage.ImageIndex = -1;
            this.tabCurrentDataTypePage.IsHighlighted = true;
            this.tabCurrentDataTypePage.Name = "tabCurrentDataTypePage";
            // 
            // lblFlaggedDataValues
            // 
            resources.ApplyResources(this.lblFlaggedDataValues, "lblFlaggedDataValues");
            this.lblFlaggedDataValues.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblFlaggedDataValues.Name = "lblFlaggedDataValues";
            // 
            // lblCurrentElement
            // 
            resources.ApplyResources(this.lblCurrentElement, "lblCurrentElement");
            this.lblCurrentElement.IsInInformationBox = false;
            this.lblCurrentElement.MaximumWidth = 0;
            this.lblCurrentElement.Name = "lblCurrentElement";
            this.lblCurrentElement.NormalColor = System.Drawing.Color.Black;
            this.lblCurrentElement.NormalFont = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentElement.Special1Color = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(2)))), ((int)(((byte)(3)))));
            this.lblCurrentElement.Special1Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentElement.Special2Color = System.Drawing.Color.Blue;
            this.lblCurrentElement.Special2Font = new System.Drawing.Font("Arial", 8F);
            // 
            // btnNewDataType
            // 
            resources.ApplyResources(this.btnNewDataType, "btnNewDataType");
            this.btnNewDataType.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnNewDataType.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnNewDataType.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnNewDataType.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnNewDataType.Name = "btnNewDataType";
            this.btnNewDataType.TabStop = true;
            this.btnNewDataType.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnNewDataType.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnNewDataType_LinkClicked);
            // 
            // btnViewMessages
            // 
            resources.ApplyResources(this.btnViewMessages, "btnViewMessages");
            this.btnViewMessages.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnViewMessages.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnViewMessages.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnViewMessages.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnViewMessages.Name = "btnViewMessages";
            this.btnViewMessages.TabStop = true;
            this.btnViewMessages.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnViewMessages.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnViewMessages_LinkClicked);
            // 
            // lblUsagePrecision
            // 
            resources.ApplyResources(this.lblUsagePrecision, "lblUsagePrecision");
            this.lblUsagePrecision.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(104)))), ((int)(((byte)(98)))));
            this.lblUsagePrecision.Name = "lblUsagePrecision";
            // 
            // txtCurrentFieldDescription
            // 
            resources.ApplyResources(this.txtCurrentFieldDescription, "txtCurrentFieldDescription");
            this.txtCurrentFieldDescription.Name = "txtCurrentFieldDescription";
            // 
            // lblCurrentFieldDescription
            // 
            resources.ApplyResources(this.lblCurrentFieldDescription, "lblCurrentFieldDescription");
            this.lblCurrentFieldDescription.Name = "lblCurrentFieldDescription";
            // 
            // tabFlaggedDataValues
            // 
            resources.ApplyResources(this.tabFlaggedDataValues, "tabFlaggedDataValues");
            this.tabFlaggedDataValues.Controls.Add(this.tabFlaggedDataValuesPage);
            this.tabFlaggedDataValues.Name = "tabFlaggedDataValues";
            this.tabFlaggedDataValues.SelectedIndex = 0;
            this.tabFlaggedDataValues.SelectedTab = this.tabFlaggedDataValuesPage;
            // 
            // tabFlaggedDataValuesPage
            // 
            resources.ApplyResources(this.tabFlaggedDataValuesPage, "tabFlaggedDataValuesPage");
            this.tabFlaggedDataValuesPage.BackColor = System.Drawing.Color.White;
            this.tabFlaggedDataValuesPage.Controls.Add(this.lstFlaggedDataValues);
            this.tabFlaggedDataValuesPage.Displayed = true;
            this.tabFlaggedDataValuesPage.ImageIndex = -1;
            this.tabFlaggedDataValuesPage.IsHighlighted = false;
            this.tabFlaggedDataValuesPage.Name = "tabFlaggedDataValuesPage";
            // 
            // cbxCurrentUsage
            // 
            resources.ApplyResources(this.cbxCurrentUsage, "cbxCurrentUsage");
            this.cbxCurrentUsage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCurrentUsage.FormattingEnabled = true;
            this.cbxCurrentUsage.Name = "cbxCurrentUsage";
            // 
            // numCurrentMaxLength
            // 
            resources.ApplyResources(this.numCurrentMaxLength, "numCurrentMaxLength");
            this.numCurrentMaxLength.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numCurrentMaxLength.Name = "numCurrentMaxLength";
            // 
            // cbxCurrentDataType
            // 
            resources.ApplyResources(this.cbxCurrentDataType, "cbxCurrentDataType");
            this.cbxCurrentDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCurrentDataType.ForeColor = System.Drawing.Color.Black;
            this.cbxCurrentDataType.FormattingEnabled = true;
            this.cbxCurrentDataType.Name = "cbxCurrentDataType";
            // 
            // txtCurrentFieldName
            // 
            resources.ApplyResources(this.txtCurrentFieldName, "txtCurrentFieldName");
            this.txtCurrentFieldName.Name = "txtCurrentFieldName";
            // 
            // lblCurrentFieldPosition
            // 
            resources.ApplyResources(this.lblCurrentFieldPosition, "lblCurrentFieldPosition");
            this.lblCurrentFieldPosition.Name = "lblCurrentFieldPosition";
            // 
            // lblCurrentUsage
            // 
            resources.ApplyResources(this.lblCurrentUsage, "lblCurrentUsage");
            this.lblCurrentUsage.Name = "lblCurrentUsage";
            // 
            // lblCurrentMaxLength
            // 
            resources.ApplyResources(this.lblCurrentMaxLength, "lblCurrentMaxLength");
            this.lblCurrentMaxLength.Name = "lblCurrentMaxLength";
            // 
            // lblCurrentDataType
            // 
            resources.ApplyResources(this.lblCurrentDataType, "lblCurrentDataType");
            this.lblCurrentDataType.Name = "lblCurrentDataType";
            // 
            // lblCurrentFieldName
            // 
            resources.ApplyResources(this.lblCurrentFieldName, "lblCurrentFieldName");
            this.lblCurrentFieldName.Name = "lblCurrentFieldName";
            // 
            // chkDontAskMeAgain
            // 
            resources.ApplyResources(this.chkDontAskMeAgain, "chkDontAskMeAgain");
            this.chkDontAskMeAgain.Name = "chkDontAskMeAgain";
            this.chkDontAskMeAgain.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Secondary;
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(179)))), ((int)(((byte)(0)))));
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ReverseEngineeringDataTypeSelectorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkDontAskMeAgain);
            this.Controls.Add(this.tabCurrentDataType);
            this.Controls.Add(this.tabExpectedDataType);
            this.MinimumSize = new System.Drawing.Size(550, 325);
            this.Name = "ReverseEngineeringDataTypeSelectorControl";
            this.tabExpectedDataType.ResumeLayout(false);
            this.tabExpectedDataTypePage.ResumeLayout(false);
            this.tabExpectedDataTypePage.PerformLayout();
            this.tabCurrentDataType.ResumeLayout(false);
            this.tabCurrentDataTypePage.ResumeLayout(false);
            this.tabCurrentDataTypePage.PerformLayout();
            this.tabFlaggedDataValues.ResumeLayout(false);
            this.tabFlaggedDataValuesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numCurrentMaxLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
