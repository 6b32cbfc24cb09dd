/*
 * A WinForms user control that edits string-generation settings: a length range given by two
 * validation text boxes, check boxes for each character class, a custom special-character list,
 * and whether random blanks are included. The presenter passed to the constructor registers the
 * control as its view once the child controls exist. Assigning GeneratorSettings moves the
 * PropertyChanged subscription to the new model and rebuilds every data binding. When the model
 * raises PropertyChanged, the controls reread it and the event is re-raised to this control's
 * listeners. Dispose undoes the key handlers, bindings, subscription and presenter registration.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Almevan.Shared.UI
{
    public class GeneratorSettingsStringControl
       : BaseControl, IGeneratorSettingsStringControlView
    {
        #region Private variable
        /// <summary>
        /// Set once in the constructor and unregistered in Dispose.
        /// </summary>
        private GeneratorSettingsStringControlPresenter _presenter = null;

        /// <summary>
        /// Current model; null means no control is bound and no PropertyChanged subscription is
        /// held.
        /// </summary>
        private GeneratorSettingsStringModel _generatorSettings = null;
        #endregion Private variable

        #region Designer variables
        private IContainer components = null;
        private CheckBox chkAllowNulls;
        private Label lblCharacters;
        private Label lblAnd;
        private CxValidationTextBox txtLimitationMin;
        private Label lblBetween;
        private CxValidationTextBox txtLimitationMax;
        private CheckBox chkIncludeSpecialCharacter;
        private CheckBox chkIncludeDigit;
        private CheckBox chkIncludeUppercaseLetter;
        private CheckBox chkIncludeLowercaseLetter;
        private TextBox txtIncludeSpecialCharacter;
        #endregion Designer variables

        #region Event Raisers and Handlers

        /// <summary>
        /// Re-raised with the model as sender, not this control.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        #endregion EventRaisers

        #region Constructors
        public GeneratorSettingsStringControl(GeneratorSettingsStringControlPresenter presenter)
        {
            _presenter = presenter;
            // Creates the child controls, so it must run before the KeyDown hookups below, which
            // would otherwise dereference null text boxes.
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);

            txtLimitationMin.KeyDown += new KeyEventHandler(textBox_KeyDown);
            txtLimitationMax.KeyDown += new KeyEventHandler(textBox_KeyDown);
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in either range box is turned into a queued Tab keystroke, so focus moves on
            // to the next control in tab order.
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}");
            }
        }

        private void generatorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
            ReadBindings(this);
            // Listeners are notified only after the controls have been reread, so they see the
            // updated values.
            OnGeneratorSettings_PropertyChanged(sender, e);
        }
        #endregion Constructors

        #region Bindable Properties

        public GeneratorSettingsStringModel GeneratorSettings
        {
            get { return _generatorSettings; }
            set
            {
                // The old model is detached first, so it stops calling into this control; removal
                // matches by target and method, so a new delegate instance removes the earlier
                // one.
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= new PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }

                _generatorSettings = value;
                // Rebinding runs on every assignment, including a reassignment of the same
                // instance or of null, which just leaves the controls unbound.
                ResetGeneratorSettingsBindings();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += new PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }
            }
        }

        /// <summary>
        /// Rebuilds the bindings against the current model without changing it.
        /// </summary>
        public void ResetBinding()
        {
            ResetGeneratorSettingsBindings();
        }

        /// <summary>
        /// Raises the GeneratorSettings_PropertyChanged event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The event field is null when nothing has subscribed.
            if (GeneratorSettings_PropertyChanged != null)
            {
                GeneratorSettings_PropertyChanged(sender, e);
            }
        }

        /// <summary>
        /// Used before rebinding and in Dispose, so no control stays bound to, or constrained by, a
        /// previous model.
        /// </summary>
        private void ClearGeneratorSettingsBindings()
        {
            txtLimitationMin.DataBindings.Clear();
            txtLimitationMax.DataBindings.Clear();
            chkIncludeLowercaseLetter.DataBindings.Clear();
            chkIncludeUppercaseLetter.DataBindings.Clear();
            chkIncludeDigit.DataBindings.Clear();
            chkIncludeSpecialCharacter.DataBindings.Clear();
            txtIncludeSpecialCharacter.DataBindings.Clear();
            chkAllowNulls.DataBindings.Clear();

            txtLimitationMin.ValidationConstraint = null;
            txtLimitationMax.ValidationConstraint = null;
        }

        private void ResetGeneratorSettingsBindings()
        {
            ClearGeneratorSettingsBindings();

            if (GeneratorSettings != null)
            {
                // With formatting off and OnPropertyChanged, each change of a control property
                // writes to the model at once, not only on validation.
                txtLimitationMin.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_LIMITATION_MIN, false, DataSourceUpdateMode.OnPropertyChanged);
                txtLimitationMax.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_LIMITATION_MAX, false, DataSourceUpdateMode.OnPropertyChanged);
                chkIncludeLowercaseLetter.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_INCLUDE_LOWERCASE_LETTER, false, DataSourceUpdateMode.OnPropertyChanged);
                chkIncludeUppercaseLetter.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_INCLUDE_UPPERCASE_LETTER, false, DataSourceUpdateMode.OnPropertyChanged);
                chkIncludeDigit.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_INCLUDE_DIGIT, false, DataSourceUpdateMode.OnPropertyChanged);
                chkIncludeSpecialCharacter.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_INCLUDE_SPECIAL_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);
                txtIncludeSpecialCharacter.DataBindings.Add("Text", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_INCLUDE_SPECIAL_CHARACTER_LIST, false, DataSourceUpdateMode.OnPropertyChanged);
                // The special-character box has two bindings: its Enabled follows the same flag as
                // chkIncludeSpecialCharacter, so the list is editable only while special
                // characters are included.
                txtIncludeSpecialCharacter.DataBindings.Add("Enabled", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_INCLUDE_SPECIAL_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);
                chkAllowNulls.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsStringModel.PROPERTY_ALLOW_NULL, false, DataSourceUpdateMode.OnPropertyChanged);

                // The range constraints come from the model, so the two boxes validate against
                // whatever limits the current settings define.
                txtLimitationMin.ValidationConstraint = GeneratorSettings.LimitationMinConstraint;
                txtLimitationMax.ValidationConstraint = GeneratorSettings.LimitationMaxConstraint;
            }
        }
        #endregion Bindable Properties

        #region Dispose

        /// <summary>
        /// Cleanup mirrors the constructor and the GeneratorSettings setter, in reverse.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Any exception from the cleanup below is swallowed, so disposal of components and
                // of the base control still runs.
                try
                {
                    txtLimitationMin.KeyDown -= new KeyEventHandler(textBox_KeyDown);
                    txtLimitationMax.KeyDown -= new KeyEventHandler(textBox_KeyDown);

                    ClearGeneratorSettingsBindings();

                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= new PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                    }

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    // Nothing to do, if finalizer don't get a handle to the containing object or form.
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Dispose

        #region Component Designer generated code

        /// <summary>
        /// Builds and places the child controls; SuspendLayout defers layout until all are added,
        /// and BeginInit/EndInit bracket the setup of the two validation text boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkAllowNulls = new CheckBox();
            this.lblCharacters = new Label();
            this.lblAnd = new Label();
            this.txtLimitationMin = new CxValidationTextBox();
            this.lblBetween = new Label();
            this.txtLimitationMax = new CxValidationTextBox();
            this.txtIncludeSpecialCharacter = new TextBox();
            this.chkIncludeSpecialCharacter = new CheckBox();
            this.chkIncludeDigit = new CheckBox();
            this.chkIncludeUppercaseLetter = new CheckBox();
            this.chkIncludeLowercaseLetter = new CheckBox();
            ((ISupportInitialize)(this.txtLimitationMin)).BeginInit();
            ((ISupportInitialize)(this.txtLimitationMax)).BeginInit();
            this.SuspendLayout();
            // 
            // chkAllowNulls
            // 
            this.chkAllowNulls.AccessibleName = "chkAllowNulls";
            this.chkAllowNulls.AutoSize = true;
            this.chkAllowNulls.ImeMode = ImeMode.NoControl;
            this.chkAllowNulls.Location = new Point(6, 73);
            this.chkAllowNulls.Name = "chkAllowNulls";
            this.chkAllowNulls.Size = new Size(133, 17);
            this.chkAllowNulls.TabIndex = 7;
            this.chkAllowNulls.Text = "Include random blanks";
            this.chkAllowNulls.UseVisualStyleBackColor = true;
            // 
            // lblCharacters
            // 
            this.lblCharacters.AccessibleName = "lblCharacters";
            this.lblCharacters.AutoSize = true;
            this.lblCharacters.Location = new Point(251, 7);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new Size(57, 13);
            this.lblCharacters.TabIndex = 5;
            this.lblCharacters.Text = "characters";
            // 
            // lblAnd
            // 
            this.lblAnd.AccessibleName = "lblAnd";
            this.lblAnd.AutoSize = true;
            this.lblAnd.ImeMode = ImeMode.NoControl;
            this.lblAnd.Location = new Point(139, 7);
            this.lblAnd.Name = "lblAnd";
            this.lblAnd.Size = new Size(25, 13);
            this.lblAnd.TabIndex = 3;
            this.lblAnd.Text = "and";
            // 
            // txtLimitationMin
            // 
            this.txtLimitationMin.AccessibleName = "txtLimitationMin";
            this.txtLimitationMin.AutoSize = false;
            this.txtLimitationMin.Location = new Point(58, 3);
            this.txtLimitationMin.Name = "txtLimitationMin";
            this.txtLimitationMin.Size = new Size(75, 20);
            this.txtLimitationMin.TabIndex = 0;
            this.txtLimitationMin.ThemeName = "AlmevanTheme";
            // 
            // lblBetween
            // 
            this.lblBetween.AccessibleName = "lblBetween";
            this.lblBetween.AutoSize = true;
            this.lblBetween.ImeMode = ImeMode.NoControl;
            this.lblBetween.Location = new Point(3, 7);
            this.lblBetween.Name = "lblBetween";
            this.lblBetween.Size = new Size(49, 13);
            this.lblBetween.TabIndex = 1;
            this.lblBetween.Text = "Between";
            // 
            // txtLimitationMax
            // 
            this.txtLimitationMax.AccessibleName = "txtLimitationMax";
            this.txtLimitationMax.AutoSize = false;
            this.txtLimitationMax.Location = new Point(170, 3);
            this.txtLimitationMax.Name = "txtLimitationMax";
            this.txtLimitationMax.Size = new Size(75, 20);
            this.txtLimitationMax.TabIndex = 1;
            this.txtLimitationMax.ThemeName = "AlmevanTheme";
            // 
            // txtIncludeSpecialCharacter
            // 
            this.txtIncludeSpecialCharacter.AccessibleName = "txtIncludeSpecialCharacter";
            this.txtIncludeSpecialCharacter.Location = new Point(250, 50);
            this.txtIncludeSpecialCharacter.Name = "txtIncludeSpecialCharacter";
            this.txtIncludeSpecialCharacter.Size = new Size(75, 20);
            this.txtIncludeSpecialCharacter.TabIndex = 6;
            // 
            // chkIncludeSpecialCharacter
            // 
            this.chkIncludeSpecialCharacter.AccessibleName = "chkIncludeSpecialCharacter";
            this.chkIncludeSpecialCharacter.AutoSize = true;
            this.chkIncludeSpecialCharacter.ImeMode = ImeMode.NoControl;
            this.chkIncludeSpecialCharacter.Location = new Point(100, 52);
            this.chkIncludeSpecialCharacter.Name = "chkIncludeSpecialCharacter";
            this.chkIncludeSpecialCharacter.Size = new Size(150, 17);
            this.chkIncludeSpecialCharacter.TabIndex = 5;
            this.chkIncludeSpecialCharacter.Text = "Include special characters";
            this.chkIncludeSpecialCharacter.UseVisualStyleBackColor = true;
            // 
            // chkIncludeDigit
            // 
            this.chkIncludeDigit.AccessibleName = "chkIncludeDigit";
            this.chkIncludeDigit.AutoSize = true;
            this.chkIncludeDigit.ImeMode = ImeMode.NoControl;
            this.chkIncludeDigit.Location = new Point(6, 52);
            this.chkIncludeDigit.Name = "chkIncludeDigit";
            this.chkIncludeDigit.Size = new Size(88, 17);
            this.chkIncludeDigit.TabIndex = 4;
            this.chkIncludeDigit.Text = "Include digits";
            this.chkIncludeDigit.UseVisualStyleBackColor = true;
            // 
            // chkIncludeUppercaseLetter
            // 
            this.chkIncludeUppercaseLetter.AccessibleName = "chkIncludeUppercaseLetter";
            this.chkIncludeUppercaseLetter.AutoSize = true;
            this.chkIncludeUppercaseLetter.ImeMode = ImeMode.NoControl;
            this.chkIncludeUppercaseLetter.Location = new Point(155, 31);
            this.chkIncludeUppercaseLetter.Name = "chkIncludeUppercaseLetter";
            this.chkIncludeUppercaseLetter.Size = new Size(145, 17);
            this.chkIncludeUppercaseLetter.TabIndex = 3;
            this.chkIncludeUppercaseLetter.Text = "Include uppercase letters";
            this.chkIncludeUppercaseLetter.UseVisualStyleBackColor = true;
            // 
            // chkIncludeLowercaseLetter
            // 
            this.chkIncludeLowercaseLetter.AccessibleName = "chkIncludeLowercaseLetter";
            this.chkIncludeLowercaseLetter.AutoSize = true;
            this.chkIncludeLowercaseLetter.Location = new Point(6, 31);
            this.chkIncludeLowercaseLetter.Name = "chkIncludeLowercaseLetter";
            this.chkIncludeLowercaseLetter.Size = new Size(143, 17);
            this.chkIncludeLowercaseLetter.TabIndex = 2;
            this.chkIncludeLowercaseLetter.Text = "Include lowercase letters";
            this.chkIncludeLowercaseLetter.UseVisualStyleBackColor = true;
            // 
            // GeneratorSettingsStringControl
            // 
            this.AccessibleName = "GeneratorSettingsStringControl";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.chkAllowNulls);
            this.Controls.Add(this.txtIncludeSpecialCharacter);
            this.Controls.Add(this.lblCharacters);
            this.Controls.Add(this.chkIncludeSpecialCharacter);
            this.Controls.Add(this.chkIncludeDigit);
            this.Controls.Add(this.lblAnd);
            this.Controls.Add(this.chkIncludeUppercaseLetter);
            this.Controls.Add(this.chkIncludeLowercaseLetter);
            this.Controls.Add(this.txtLimitationMin);
            this.Controls.Add(this.lblBetween);
            this.Controls.Add(this.txtLimitationMax);
            this.MinimumSize = new Size(328, 93);
            this.Name = "GeneratorSettingsStringControl";
            this.Size = new Size(328, 93);
            ((ISupportInitialize)(this.txtLimitationMin)).EndInit();
            ((ISupportInitialize)(this.txtLimitationMax)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code

        #region IBaseView Implementation
        /// <summary>
        /// Explicit IBaseView implementation that forwards to Control.Show, so the presenter can
        /// show the view through its interface.
        /// </summary>
        void IBaseView.Show()
        {
            Show();
        }
        #endregion IBaseView Implementation
    }
}
