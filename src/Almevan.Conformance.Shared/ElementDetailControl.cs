/*
 * Shows one profile element for editing and passes its changes and button clicks on as view events
 * to the presenter registered in the constructor. One BindingSource, bound once in
 * InitializeComponent, feeds the name and description boxes. Assigning ElementDetail swaps that
 * source's data and moves the change-event subscriptions from the old model to the new one. The
 * presenter calls the Show methods to place child controls: the element control goes into the
 * scrolling panel ahead of the validation and JavaScript panels, which stay last. Mode and panel
 * visibility come in through setters.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Detail of the selected profile element: its title, name and description, the element control, and its validation and JavaScript rules below.
    /// </summary>
    public class ElementDetailControl : BaseControl, IElementDetailControlView
    {
        #region Members

        private readonly ElementDetailControlPresenter _presenter;
        private readonly Label _lblTitle = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly TextBox _txtName = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox _txtDescription = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 60 };
        private readonly FlowLayoutPanel _panControls = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
        private readonly Button _btnCustomTemplate = new Button { Dock = DockStyle.Top, Text = "Edit custom template..." };
        private readonly CheckBox _chkAdvancedMode = new CheckBox { Dock = DockStyle.Top, Text = "Advanced mode" };
        private readonly Panel _panValidations = new Panel { AutoSize = true };
        private readonly Panel _panJavascriptValidation = new Panel { AutoSize = true };
        /// <summary>
        /// Holding the model type instead of an instance lets the text boxes bind to Name and
        /// Description before any element exists; the ElementDetail setter returns to the type when
        /// it is given null.
        /// </summary>
        private readonly BindingSource _source = new BindingSource { DataSource = typeof(ElementDetailModel) };
        private ElementDetailModel _elementDetail;
        private BasicAdvancedMode _basicAdvancedMode;

        #endregion

        #region Events

        public event EventHandler<DataChangedEventArgs> ElementDetail_EntryDataChanged;
        public event EventHandler<DataChangedEventArgs> ElementDetail_DataChanged;
        public event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;
        public event EventHandler<BasicAdvancedModeSelectionChangedEventArgs> BasicAdvancedMode_SelectionChanged;

        #endregion

        #region Constructors

        public ElementDetailControl(ElementDetailControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public ElementDetailModel ElementDetail
        {
            get { return _elementDetail; }
            set
            {
                // Unsubscribing first stops a replaced element from still raising this control's
                // events after another element is shown.
                if (_elementDetail != null)
                {
                    _elementDetail.EntryData_Changed -= ElementDetail_EntryData_Changed;
                    _elementDetail.Data_Changed -= ElementDetail_Data_Changed;
                }
                _elementDetail = value;
                // One binding source for every element: under Mono a binding cleared from the text box still writes the
                // text shown for the next element into the element it was bound to (the profile took a field's name)
                _source.DataSource = (object)_elementDetail ?? typeof(ElementDetailModel);
                // With a null element, the title, the enabled states and the template button keep
                // the values of the element shown before.
                if (_elementDetail != null)
                {
                    _lblTitle.Text = _elementDetail.ElementTitle;
                    // Editable only when the model allows it and is not read-only, so NameEnabled
                    // true with IsReadOnly true gives a disabled box.
                    _txtName.Enabled = _elementDetail.NameEnabled && !_elementDetail.IsReadOnly;
                    _txtDescription.Enabled = _elementDetail.DescriptionEnabled && !_elementDetail.IsReadOnly;
                    _btnCustomTemplate.Visible = _elementDetail.EditCustomTemplateEnabled;
                    _elementDetail.EntryData_Changed += ElementDetail_EntryData_Changed;
                    _elementDetail.Data_Changed += ElementDetail_Data_Changed;
                }
            }
        }

        public bool ValidationsDisplayed
        {
            set { _panValidations.Visible = value; }
        }

        public bool JavascriptValidationDisplayed
        {
            set { _panJavascriptValidation.Visible = value; }
        }

        public BasicAdvancedMode BasicAdvancedMode
        {
            get { return _basicAdvancedMode; }
            set
            {
                _basicAdvancedMode = value;
                // Setting Checked from code raises no Click, so this setter does not raise
                // BasicAdvancedMode_SelectionChanged back to the presenter.
                _chkAdvancedMode.Checked = value == BasicAdvancedMode.Advanced;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each call creates a fresh presenter and control and disposes the ElementControl shown
        /// before it.
        /// </summary>
        public ElementControlPresenter ShowElementControl()
        {
            var presenter = new ElementControlPresenter();
            RemoveControls<ElementControl>(_panControls);
            _panControls.Controls.Add(new ElementControl(presenter));
            // Add appends at the end, so both panels are moved back to the last index in turn.
            // With three children, validations go to index 2 and then JavaScript goes to index 2,
            // which leaves the order element, validations, JavaScript in the top-down flow.
            _panControls.Controls.SetChildIndex(_panValidations, _panControls.Controls.Count - 1);
            _panControls.Controls.SetChildIndex(_panJavascriptValidation, _panControls.Controls.Count - 1);
            return presenter;
        }

        public HL7FieldValidationRuleControlPresenter ShowHL7FieldValidationRuleControl()
        {
            var presenter = new HL7FieldValidationRuleControlPresenter();
            // Only the rule control is replaced; the advanced mode check box added in
            // InitializeComponent stays in this panel.
            RemoveControls<HL7FieldValidationRuleControl>(_panValidations);
            _panValidations.Controls.Add(new HL7FieldValidationRuleControl(presenter) { Dock = DockStyle.Fill });
            return presenter;
        }

        public JavascriptValidationRulesControlPresenter ShowJavascriptValidationRulesControl()
        {
            // The navigation manager builds the rules control and its presenter, and the callback
            // places that control in the JavaScript panel.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptValidationRulesControl(control => _panJavascriptValidation.Controls.Add(control));
        }

        public JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl()
        {
            return Almevan.Shared.UI.NavigationManager.Instance.ShowJavascriptDebuggerControl(TopForm);
        }

        /// <summary>
        /// Removes the control a presenter no longer uses (the presenter shows a new one in its place).
        /// </summary>
        private static void RemoveControls<T>(Control parent) where T : Control
        {
            // ToList takes a copy, so removing controls does not change the collection being
            // enumerated.
            foreach (T control in parent.Controls.OfType<T>().ToList())
            {
                parent.Controls.Remove(control);
                control.Dispose();
            }
        }

        private void ElementDetail_EntryData_Changed(object sender, DataChangedEventArgs e)
        {
            // Re-raised with this view as sender, so subscribers see the view and not the model.
            ElementDetail_EntryDataChanged?.Invoke(this, e);
        }

        private void ElementDetail_Data_Changed(object sender, DataChangedEventArgs e)
        {
            ElementDetail_DataChanged?.Invoke(this, e);
        }

        /// <summary>
        /// The bindings use OnPropertyChanged, so each keystroke is written to the model at once. A
        /// check box's Checked has already toggled when Click fires, so the event carries the new
        /// mode. Controls are added in reverse of their top-down order: docking places later-added
        /// controls at the outer edge first, so the title sits on top, then name, description and
        /// template button, and _panControls fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            _txtName.DataBindings.Add("Text", _source, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
            _txtDescription.DataBindings.Add("Text", _source, "Description", false, DataSourceUpdateMode.OnPropertyChanged);
            _btnCustomTemplate.Click += (sender, e) => OpenCustomTemplateEditor_Clicked?.Invoke(this, e);
            _chkAdvancedMode.Click += (sender, e) => BasicAdvancedMode_SelectionChanged?.Invoke(this, new BasicAdvancedModeSelectionChangedEventArgs(_chkAdvancedMode.Checked ? BasicAdvancedMode.Advanced : BasicAdvancedMode.Basic));
            _panValidations.Controls.Add(_chkAdvancedMode);
            _panControls.Controls.Add(_panValidations);
            _panControls.Controls.Add(_panJavascriptValidation);
            Controls.Add(_panControls);
            Controls.Add(_btnCustomTemplate);
            Controls.Add(_txtDescription);
            Controls.Add(_txtName);
            Controls.Add(_lblTitle);
            Size = new System.Drawing.Size(600, 400);
            ResumeLayout(false);
        }

        #endregion
    }
}
