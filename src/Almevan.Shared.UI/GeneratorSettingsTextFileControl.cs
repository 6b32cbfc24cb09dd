/*
 * Shows and edits the settings of a text-file value generator as a WinForms view driven by a
 * presenter. The constructor builds the controls, fills the column list and registers with the
 * presenter. Assigning GeneratorSettings rebinds every control to the new model and subscribes to
 * its PropertyChanged. Model changes and button clicks reach subscribers through this control's
 * public events. Dispose undoes the subscriptions and bindings and unregisters from the presenter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using System.ComponentModel;

namespace Almevan.Shared.UI
{
    public partial class GeneratorSettingsTextFileControl : BaseControl, IGeneratorSettingsTextFileControlView
    {
        // Presenter
        private GeneratorSettingsTextFileControlPresenter _presenter;
        /// <summary>
        /// Current model. The GeneratorSettings setter keeps this view subscribed to at most this
        /// one instance.
        /// </summary>
        private GeneratorSettingsTextFileModel _generatorSettings;
        /// <summary>
        /// Raised after the controls have re-read their bindings, so subscribers see a refreshed
        /// view. Sender and args are the model's own.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<EventArgs> Browse_Clicked;
        public event EventHandler<EventArgs> ResetSequence_Clicked;
        public event EventHandler<EventArgs> Refresh_Clicked;

        /// <summary>
        /// InitializeComponent must run first, because InitializeDisplay fills cbxColumnId, which
        /// it creates. The view is registered only once the controls exist.
        /// </summary>
        public GeneratorSettingsTextFileControl(GeneratorSettingsTextFileControlPresenter presenter) : base()
        {
            // Store Presenter instance
            _presenter = presenter;

            InitializeComponent();
            InitializeDisplay();

            // Attach the view
            _presenter.RegisterView(this, Resource.ResourceManager);

            this.txtLimitationMin.KeyDown += new KeyEventHandler(textBox_KeyDown);
            this.txtLimitationMax.KeyDown += new KeyEventHandler(textBox_KeyDown);
        }

        /// <summary>
        /// Makes Enter act like Tab in the two limitation boxes by sending a Tab keystroke, which
        /// moves focus to the next control.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                SendKeys.Send(@"{TAB}");
            }
        }

        private void generatorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
            ReadBindings(this);
            // The control refresh happens before the change is forwarded. The original sender is
            // passed on unchanged.
            OnGeneratorSettings_PropertyChanged(sender, e);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The click handlers only re-raise the control's public events, with the clicked
            // control as sender.
            OnBrowse_Clicked(sender, e);
        }

        private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnResetSequence_Clicked(sender, e);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            OnRefresh_Clicked(sender, e);
        }

        #region Public/Accessors
        public GeneratorSettingsTextFileModel GeneratorSettings
        {
            get { return _generatorSettings; }
            // Unsubscribing from the old model first stops it from still driving this view.
            // Rebinding comes before subscribing. Assigning the same instance again still leaves
            // exactly one handler attached. Assigning null clears the bindings and leaves the
            // controls unbound.
            set
            {
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged;
                }

                _generatorSettings = value;

                ResetAllBinding();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += generatorSettings_PropertyChanged;
                }
            }
        }
        #endregion

        #region Public/Methods
        /// <summary>
        /// Reset binding value.
        /// </summary>
        public void ResetBinding()
        {
            // Rebinds to the current model. This picks up a change to IsReadOnly or to the
            // constraint objects, which are read only at bind time.
            this.ResetAllBinding();
        }
        #endregion

        #region Protected/Events
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Raised only when there are subscribers; the sender is passed through unchanged.
            if (GeneratorSettings_PropertyChanged != null)
            {
                GeneratorSettings_PropertyChanged(sender, e);
            }
        }

        protected void OnBrowse_Clicked(object sender, EventArgs e)
        {
            if (Browse_Clicked != null)
            {
                Browse_Clicked(sender, e);
            }
        }

        protected void OnResetSequence_Clicked(object sender, EventArgs e)
        {
            if (ResetSequence_Clicked != null)
            {
                ResetSequence_Clicked(sender, e);
            }
        }

        protected void OnRefresh_Clicked(object sender, EventArgs e)
        {
            if (Refresh_Clicked != null)
            {
                Refresh_Clicked(sender, e);
            }
        }
        #endregion

        #region Private/Methods
        private void InitializeDisplay()
        {
            List<string> items = new List<string>();
            // g runs from 1 to 15, so the list holds the 15 strings "1" to "15". cbxColumnId's
            // Text is bound to ColumnId.
            for (int g = 1; g < 16; g++)
            {
                items.Add(g.ToString());
            }
            this.cbxColumnId.DataSource = items;
        }

        /// <summary>
        /// Clears every binding that ResetAllBinding adds. Of the constraints, only the two
        /// limitation ones are set to null here; the other four are reassigned on the next bind.
        /// </summary>
        private void ClearAllBinding()
        {
            this.rdbRandomly.DataBindings.Clear();
            this.rdbSequentially.DataBindings.Clear();
            this.txtFilePath.DataBindings.Clear();
            this.cbxColumnId.DataBindings.Clear();
            this.txtMinRow.DataBindings.Clear();
            this.txtMaxRow.DataBindings.Clear();
            this.txtMinPosition.DataBindings.Clear();
            this.txtMaxPosition.DataBindings.Clear();
            this.txtColumnDelimiter.DataBindings.Clear();
            this.chkUseLimitation.DataBindings.Clear();
            this.txtLimitationMin.DataBindings.Clear();
            this.txtLimitationMax.DataBindings.Clear();
            this.panRandom.DataBindings.Clear();
            this.chkAllowNulls.DataBindings.Clear();
            this.panSequence.DataBindings.Clear();
            this.rdbIsSequenceNew.DataBindings.Clear();
            this.rdbIsSequenceContinue.DataBindings.Clear();
            this.panPreviousValue.DataBindings.Clear();
            this.panIsSequenceNew.DataBindings.Clear();
            this.panIsSequenceContinue.DataBindings.Clear();
            this.txtLimitationMin.ValidationConstraint = null;
            this.txtLimitationMax.ValidationConstraint = null;
        }

        private void ResetAllBinding()
        {
            // Clearing first is required. WinForms throws an ArgumentException when a second
            // binding is added for the same control property, so rebinding without this would
            // fail.
            ClearAllBinding();

            if (GeneratorSettings != null)
            {
                // IsReadOnly is read once here. Later changes to it need a rebind to take effect.
                this.panGeneral.Enabled = !GeneratorSettings.IsReadOnly;
                // OnPropertyChanged writes to the model as soon as the control changes.
                // OnValidation writes the file path and column id only when the control validates,
                // usually on leaving it. Never makes a binding one-way, from model to control
                // only.
                this.rdbRandomly.DataBindings.Add("Checked", GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.OnPropertyChanged);
                this.rdbSequentially.DataBindings.Add("Checked", GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.OnPropertyChanged);
                this.txtFilePath.DataBindings.Add("Text", GeneratorSettings, "DisplayFilePath", false, DataSourceUpdateMode.OnValidation);
                this.cbxColumnId.DataBindings.Add("Text", GeneratorSettings, "ColumnId", false, DataSourceUpdateMode.OnValidation);
                this.txtMinRow.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "MinRow", false, DataSourceUpdateMode.OnPropertyChanged);
                this.txtMaxRow.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "MaxRow", false, DataSourceUpdateMode.OnPropertyChanged);
                this.txtMinPosition.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "MinPosition", false, DataSourceUpdateMode.OnPropertyChanged);
                this.txtMaxPosition.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "MaxPosition", false, DataSourceUpdateMode.OnPropertyChanged);
                this.txtColumnDelimiter.DataBindings.Add("Text", GeneratorSettings, "ColumnDelimiter", false, DataSourceUpdateMode.OnPropertyChanged);
                this.chkUseLimitation.DataBindings.Add("Checked", GeneratorSettings, "UseLimitation", false, DataSourceUpdateMode.OnPropertyChanged);
                // The limitation boxes are enabled only while UseLimitation is true; the check box
                // drives it through its own binding.
                this.txtLimitationMin.DataBindings.Add("Enabled", GeneratorSettings, "UseLimitation", false, DataSourceUpdateMode.Never);
                this.txtLimitationMin.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "LimitationMin", false, DataSourceUpdateMode.OnPropertyChanged);
                this.txtLimitationMax.DataBindings.Add("Enabled", GeneratorSettings, "UseLimitation", false, DataSourceUpdateMode.Never);
                this.txtLimitationMax.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, "LimitationMax", false, DataSourceUpdateMode.OnPropertyChanged);
                this.panRandom.Enabled = !GeneratorSettings.IsReadOnly;
                // Only the panel for the selected mode is shown: panRandom follows IsRandom and
                // panSequence follows IsSequence.
                this.panRandom.DataBindings.Add("Visible", GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.Never);
                this.chkAllowNulls.DataBindings.Add("Checked", GeneratorSettings, "AllowNull", false, DataSourceUpdateMode.OnPropertyChanged);
                this.panSequence.Enabled = !GeneratorSettings.IsReadOnly;
                this.panSequence.DataBindings.Add("Visible", GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.Never);
                this.rdbIsSequenceNew.DataBindings.Add("Checked", GeneratorSettings, "IsSequenceNew", false, DataSourceUpdateMode.OnPropertyChanged);
                this.rdbIsSequenceContinue.DataBindings.Add("Checked", GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.OnPropertyChanged);
                // panPreviousValue has two bindings on different properties. Enabled follows
                // IsSequenceContinue, and Visible follows SequenceContinueEnabled along with both
                // sequence-choice panels.
                this.panPreviousValue.DataBindings.Add("Enabled", GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.Never);
                this.panIsSequenceNew.DataBindings.Add("Visible", GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
                this.panIsSequenceContinue.DataBindings.Add("Visible", GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
                this.panPreviousValue.DataBindings.Add("Visible", GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
                // The constraint objects come from the model and are handed to the validation text
                // boxes, which check entered values against them.
                this.txtMinRow.ValidationConstraint = GeneratorSettings.MinRowConstraint;
                this.txtMaxRow.ValidationConstraint = GeneratorSettings.MaxRowConstraint;
                this.txtLimitationMin.ValidationConstraint = GeneratorSettings.LimitationMinConstraint;
                this.txtLimitationMax.ValidationConstraint = GeneratorSettings.LimitationMaxConstraint;
                this.txtMinPosition.ValidationConstraint = GeneratorSettings.MinPositionConstraint;
                this.txtMaxPosition.ValidationConstraint = GeneratorSettings.MaxPositionConstraint;
            }
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // A new delegate for the same target and method compares equal, so these lines
                    // detach the handlers added in the constructor.
                    this.txtLimitationMin.KeyDown -= new KeyEventHandler(textBox_KeyDown);
                    this.txtLimitationMax.KeyDown -= new KeyEventHandler(textBox_KeyDown);

                    // The click handlers detached here are attached outside this code, presumably
                    // by the designer.
                    this.btnBrowse.Click -= btnBrowse_Click;
                    this.btnResetSequence.LinkClicked -= btnResetSequence_LinkClicked;
                    this.btnRefresh.Click -= btnRefresh_Click;

                    this.ClearAllBinding();

                    // Detaching from the model stops it from calling into a disposed control.
                    if (this._generatorSettings != null) { /* Detach PropertyChanged event handler */ this._generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged; };

                    if (this._presenter != null) { /* Detach the Presenter and View */ this._presenter.UnregisterView(); };
                }
                catch { }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
        
        /// <summary>
        /// Explicit implementation of IBaseView.Show. It calls the control's own Show method.
        /// </summary>
        void IBaseView.Show()
        {
            this.Show();
        }
    }
}
