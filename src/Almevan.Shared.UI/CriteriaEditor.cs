/*
 * A Windows Forms view that lets a presenter edit a criteria string and choose its criteria type.
 * The constructor keeps the presenter, and OnLoad defers the presenter's RegisterView call until
 * the application first goes idle. Assigning CriteriaEditorData binds the text box and combo box
 * two-way to the model and re-raises the model's PropertyChanged as this view's own event. Button
 * clicks become Insert_Clicked and Apply_Clicked. Any attempt to close the form is cancelled and
 * raised as Cancel_Clicked, so the form only closes through CloseCriteriaEditor. Dispose unbinds,
 * unhooks and unregisters the view from the presenter.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    [CLSCompliant(false)]
    public partial class CriteriaEditor : BaseForm, ICriteriaEditorView
    {
        #region Properties

        private CriteriaEditorPresenter _presenter;
        private CriteriaEditorModel _criteriaEditorData;

        /// <summary>
        /// Write-only, and each assignment replaces the whole combo box list. The display and value
        /// members are set before the data source, so items bound from the key/value pairs show
        /// each Key and yield each Value as SelectedValue.
        /// </summary>
        public List<CriteriaType> CriteriaTypes
        {
            set
            {
                cboCriteriaType.DisplayMember = "Key";
                cboCriteriaType.ValueMember = "Value";
                cboCriteriaType.DataSource = CriteriaTypeUtil.GetKVPs(value.ToArray());
            }
        }

        public CriteriaEditorModel CriteriaEditorData
        {
            get { return _criteriaEditorData; }
            // The old model is unhooked before it is replaced, so a discarded model can no longer
            // raise this view's event. Assigning null clears both bindings and leaves no
            // subscription.
            set
            {
                if (_criteriaEditorData != null)
                {
                    _criteriaEditorData.PropertyChanged -= criteriaEditor_PropertyChanged;
                }

                _criteriaEditorData = value;
                ResetCriteriaEditorBindings();

                if (_criteriaEditorData != null)
                {
                    _criteriaEditorData.PropertyChanged += criteriaEditor_PropertyChanged;
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> CriteriaEditor_PropertyChanged;
        public event EventHandler<EventArgs> Insert_Clicked;
        public event EventHandler<EventArgs> Apply_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructor

        public CriteriaEditor(CriteriaEditorPresenter presenter)
        {
            _presenter = presenter;

            this.InitializeComponent();
        }

        #endregion

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The handler is attached here and removed on its first run, so RegisterView happens
            // once, after the load messages have been processed.
            Application.Idle += this.Application_Idle;
        }

        #endregion

        #region Private Methods

        private void Application_Idle(Object sender, EventArgs e)
        {
            // Unsubscribing first keeps later idle cycles from registering the view again.
            Application.Idle -= this.Application_Idle;

            //Once the form is loaded and idle, call RegisterView in the presenter, pass in a reference to the view and a resource manager.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void CriteriaEditor_FormClosing(Object sender, FormClosingEventArgs e)
        {            
            // Every close request is cancelled, including the title bar button. The presenter
            // decides what to do through Cancel_Clicked and closes the form with
            // CloseCriteriaEditor.
            e.Cancel = true;
            this.OnCancel_Clicked(EventArgs.Empty);
        }

        private void btnInsert_Click(Object sender, EventArgs e)
        {
            this.OnInsert_Cliked(sender, e);
        }

        private void btnApply_Click(Object sender, EventArgs e)
        {
            this.OnApply_Clicked(sender, e);
        }

        private void criteriaEditor_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            this.OnCriteriaEditor_PropertyChanged(sender, e);
        }

        #endregion

        #region Public Methods

        public RegexCriteriaControlPresenter ShowRegexCriteriaControl(CriteriaType criteriaType)
        {
            return NavigationManager.Instance.ShowRegexCriteriaControl(this, criteriaType);
        }

        /// <summary>
        /// Reports where an insertion would go. For example, with the caret after the fifth
        /// character and nothing selected, start is 5 and length is 0.
        /// </summary>
        public void GetCriteriaSelection(out Int32 start, out Int32 length)
        {
            start = this.txtCriteria.SelectionStart;
            length = this.txtCriteria.SelectionLength;
        }

        public void CloseCriteriaEditor()
        {
            // Removing the handler first stops it from cancelling this close.
            this.FormClosing -= this.CriteriaEditor_FormClosing;
            this.Close();
        }

        public void AddCriteriaTypeControl(Control newControl)
        {

            // The snapshot from ToList is needed because disposing a child control removes it from
            // the panel's collection during the loop. Passing null leaves the panel empty.
            foreach (var ctrl in this.panCriteriaType.Controls.OfType<Control>().ToList())
            {
                ctrl.Dispose();
            }

            this.panCriteriaType.Controls.Clear();

            if (newControl != null)
            {
                // Fill the old control container
                newControl.Dock = DockStyle.Fill;

                this.panCriteriaType.Controls.Add(newControl);
            }
        }

        #endregion

        #region Event Handlers

        protected void OnCriteriaEditor_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (CriteriaEditor_PropertyChanged != null)
            {
                CriteriaEditor_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Raises Insert_Clicked with the button as sender. Nothing happens when no handler is
        /// attached.
        /// </summary>
        protected void OnInsert_Cliked(Object sender, EventArgs e)
        {
            if (Insert_Clicked != null)
            {
                Insert_Clicked(sender, e);
            }

        }
        protected void OnApply_Clicked(Object sender, EventArgs e)
        {
            if (Apply_Clicked != null)
            {
                Apply_Clicked(sender, e);
            }

        }

        /// <summary>
        /// Unlike the other raisers, this one passes the form itself as sender, because it is
        /// raised from FormClosing with no button involved.
        /// </summary>
        protected void OnCancel_Clicked(EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(this, e);
            }
        }

        #endregion

        #region Data Binding

        private void ClearCriteriaEditorBindings()
        {
            this.txtCriteria.DataBindings.Clear();
            this.cboCriteriaType.DataBindings.Clear();
        }

        private void ResetCriteriaEditorBindings()
        {
            this.ClearCriteriaEditorBindings();

            if (this.CriteriaEditorData != null)
            {
                // Formatting is off, and OnPropertyChanged pushes each keystroke into the model at
                // once, so the presenter sees every edit through the re-raised PropertyChanged.
                this.txtCriteria.DataBindings.Add("Text", this.CriteriaEditorData, CriteriaEditorModel.PROPERTY_CRITERIA, false, DataSourceUpdateMode.OnPropertyChanged);
                this.cboCriteriaType.DataBindings.Add("SelectedValue", this.CriteriaEditorData, CriteriaEditorModel.PROPERTY_CRITERIA_TYPE, false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #region Dispose

        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                // Any exception while unbinding or unhooking is ignored, so the components
                // container and the base class are still disposed.
                try
                {
                    //Unbind all the controls
                    this.ClearCriteriaEditorBindings();

                    //Deregister for any events here if needed. You need to obtain a reference to the control first.            
                    this.FormClosing -= this.CriteriaEditor_FormClosing;
                    this.btnInsert.Click -= this.btnInsert_Click;
                    this.btnApply.Click -= this.btnApply_Click;

                    if (_criteriaEditorData != null)
                    {
                        _criteriaEditorData.PropertyChanged -= criteriaEditor_PropertyChanged;
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                }
                catch
                {

                }

                // components is of type IContainer and will auto dispose all designer components if disposed explicitly.
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            // Runs for both disposing and finalizer calls. Only the managed cleanup above depends
            // on disposing.
            base.Dispose(disposing);
        }
        #endregion
    }
}
