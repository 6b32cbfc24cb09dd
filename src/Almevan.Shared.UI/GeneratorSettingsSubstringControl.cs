/*
 * A WinForms editor for a substring generator's settings. It binds a combo box, two radio-button
 * pairs, two text boxes, a panel and a checkbox to a GeneratorSettingsSubstringModel, and
 * registers itself with the presenter passed to its constructor. Assigning GeneratorSettings
 * unhooks the old model's PropertyChanged, rebuilds every binding against the new model, and hooks
 * the new one. Each later model change makes the controls reread their bindings and is then
 * forwarded through the GeneratorSettings_PropertyChanged event. Dispose undoes the key handlers,
 * the bindings, the model subscription and the presenter registration.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// WinForm control responsible for editing generator "Substring" parameters
    /// using a <see cref="T:Almevan.Shared.UI.Presentation.GeneratorSettingsSubstringControlPresenter"/> and a <see cref="T:Almevan.Shared.UI.Presentation.GeneratorSettingsSubstringModel"/>.
    /// </summary>
    public class GeneratorSettingsSubstringControl : BaseControl, IGeneratorSettingsSubstringControlView
    {
        #region Private fields
        /// <summary>
        /// Supplied by the constructor, which calls RegisterView on it without a null check;
        /// Dispose checks for null before calling UnregisterView.
        /// </summary>
        private GeneratorSettingsSubstringControlPresenter _presenter;
        /// <summary>
        /// The model being edited; while it is null no bindings exist and no PropertyChanged
        /// handler is attached.
        /// </summary>
        private GeneratorSettingsSubstringModel _generatorSettings;
        #endregion

        #region Designer fields
        private System.ComponentModel.IContainer components;
        private TextBox txtFromSpecificCharacter;
        private CxComboBox cbxReferenceVariable;
        private TextBox txtToSpecificCharacter;
        private RadioButton rdbFromFirstCharacter;
        private RadioButton rdbFromSpecificCharacter;
        private RadioButton rdbToLastCharacter;
        private RadioButton rdbToSpecificCharacter;
        private Panel panRandom;
        private CheckBox chkAllowNulls;
        private Panel panGeneral;
        private Label lblGenerateValue;
        private Label lblReferenceVariable;
        private Label lblToSpecificCharacter;
        private Label lblFromSpecificCharacter;
        private TableLayoutPanel tlpGeneral;
        private FlowLayoutPanel flpFromSpecificCharacter;
        private FlowLayoutPanel flpToSpecificCharacter;
        private Panel panFromFirstCharacter;
        #endregion


        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GeneratorSettingsSubstringControl class.
        /// </summary>
        public GeneratorSettingsSubstringControl(GeneratorSettingsSubstringControlPresenter presenter)
        {
            _presenter = presenter;
            // InitializeComponent has to run before RegisterView and the KeyDown hookups below,
            // because the control fields stay null until it creates them.
            InitializeComponent();
            _presenter.RegisterView(this,Resource.ResourceManager);

            // Both text boxes share one handler, and Dispose removes it from both.
            txtToSpecificCharacter.KeyDown += textBox_KeyDown;
            txtFromSpecificCharacter.KeyDown += textBox_KeyDown;
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is handled; it is turned into a Tab keystroke, so Enter leaves the box
            // the same way Tab does and every other key reaches the text box unchanged.
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}"); // focus on next control in the Tab order
            }
        }
        #endregion

        #region PropertyChanged handler
        private void generatorSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
            ReadBindings(this);
            // The model is forwarded as the sender and the original event args are passed on
            // untouched, after the controls have reread their values.
            OnGeneratorSettings_PropertyChanged(sender, e);
        }
        #endregion


        #region Properties
        /// <summary>
        /// Gets or sets the generator settings edited by this control.
        /// </summary>
        public GeneratorSettingsSubstringModel GeneratorSettings
        {
            get
            {
                return _generatorSettings;
            }
            set
            {
                // A freshly created delegate still removes the earlier one because delegates
                // compare equal by target and method. Reassigning the same model therefore
                // unsubscribes and resubscribes, leaving exactly one handler attached.
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -=
             new System.ComponentModel.PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }

                _generatorSettings = value;

                // This runs after the field is assigned because the reset reads the model through
                // the GeneratorSettings property; assigning null just clears all bindings.
                ResetGeneratorSettingsBindings();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged +=
             new System.ComponentModel.PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }
            }
        }
        #endregion


        #region Public methods
        /// <summary>
        /// Rebuilds the bindings, and refills the combo list from GeneratorNames, against the
        /// current model without touching the PropertyChanged subscription.
        /// </summary>
        public void ResetBinding()
        {
            ResetGeneratorSettingsBindings();
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        #endregion

        #region Protected methods
        /// <summary>
        /// The event is raised only when a subscriber exists, so with no listeners a model change
        /// only refreshes the controls.
        /// </summary>
        protected void OnGeneratorSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (GeneratorSettings_PropertyChanged != null)
                GeneratorSettings_PropertyChanged(sender, e);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// This must clear every control that ResetGeneratorSettingsBindings binds. If a binding is
        /// added there but not cleared here, the next reset adds a second binding to the same
        /// property, and WinForms rejects that with an ArgumentException.
        /// </summary>
        private void ClearGeneratorSettingsBindings()
        {
            cbxReferenceVariable.DataBindings.Clear();
            rdbFromSpecificCharacter.DataBindings.Clear();
            rdbFromFirstCharacter.DataBindings.Clear();
            rdbToSpecificCharacter.DataBindings.Clear();
            rdbToLastCharacter.DataBindings.Clear();
            txtFromSpecificCharacter.DataBindings.Clear();
            txtToSpecificCharacter.DataBindings.Clear();
            panRandom.DataBindings.Clear();
            chkAllowNulls.DataBindings.Clear();
        }

        private void ResetGeneratorSettingsBindings()
        {
            // Clearing first lets the reset run any number of times, for example from ResetBinding
            // and again from the setter.
            ClearGeneratorSettingsBindings();

            // With a null model the method stops after clearing. Otherwise each radio button binds
            // to its own model property, so the model has to keep each pair's two flags opposite.
            // IsReadOnly is copied once into Enabled of panGeneral and panRandom rather than
            // bound, so a later change to it shows only after another reset.
            if (GeneratorSettings != null)
            {
                // The combo's DataSource is filled before its SelectedValue binding is added, so
                // that the bound reference name can match an existing item.
                ListGeneratorNames();

                // GeneratorSettings.IsReadOnly => panGeneral.Enabled
                panGeneral.Enabled = !GeneratorSettings.IsReadOnly;

                // GeneratorSettings.GeneratorName => cbxReferenceVariable.Text
                cbxReferenceVariable.DataBindings.Add("SelectedValue", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_REFERENCE_VARIABLE, false, DataSourceUpdateMode.OnPropertyChanged);

                // GeneratorSettings.IsFromSpecificCharacter == true => rdbFromSpecificCharacter.Checked == true
                rdbFromSpecificCharacter.DataBindings.Add("Checked", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_FROM_SPECIFIC_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);
                // GeneratorSettings.IsFromSpecificCharacter == false => rdbFromFirstCharacter.Checked == true
                rdbFromFirstCharacter.DataBindings.Add("Checked", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_FROM_FIRST_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);

                // GeneratorSettings.IsToSpecificCharacter == true => rdbToSpecificCharacter.Checked == true
                rdbToSpecificCharacter.DataBindings.Add("Checked", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_TO_SPECIFIC_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);
                // GeneratorSettings.IsToSpecificCharacter == false => rdbToLastCharacter.Checked == true
                rdbToLastCharacter.DataBindings.Add("Checked", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_TO_LAST_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);

                // GeneratorSettings.IsFromSpecificCharacter => txtFromSpecificCharacter.Enabled
                txtFromSpecificCharacter.DataBindings.Add("Enabled", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_FROM_SPECIFIC_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);
                // GeneratorSettings.LimitationMin => txtFromSpecificCharacter.Text
                txtFromSpecificCharacter.DataBindings.Add("Text", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_LIMITATION_MIN, false, DataSourceUpdateMode.OnPropertyChanged);

                // GeneratorSettings.IsToSpecificCharacter => txtToSpecificCharacter.Enabled
                txtToSpecificCharacter.DataBindings.Add("Enabled", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_TO_SPECIFIC_CHARACTER, false, DataSourceUpdateMode.OnPropertyChanged);
                // GeneratorSettings.LimitationMax => txtToSpecificCharacter.Text
                txtToSpecificCharacter.DataBindings.Add("Text", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_LIMITATION_MAX, false, DataSourceUpdateMode.OnPropertyChanged);

                // GeneratorSettings.IsRandom => panRandom.Visible
                // GeneratorSettings.IsReadOnly == false => panRandom.Enabled == true
                panRandom.Enabled = !GeneratorSettings.IsReadOnly;
                // The blanks option is shown only while the model's IsRandom is true, and hiding
                // panRandom also hides chkAllowNulls inside it.
                panRandom.DataBindings.Add("Visible", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_IS_RANDOM, false, DataSourceUpdateMode.OnPropertyChanged);
                // With OnPropertyChanged, each click writes AllowNull back to the model at once
                // instead of waiting for validation.
                chkAllowNulls.DataBindings.Add("Checked", GeneratorSettings,
                  GeneratorSettingsSubstringModel.PROPERTY_ALLOW_NULL, false, DataSourceUpdateMode.OnPropertyChanged);

            }
        }

        /// <summary>
        /// Each name becomes a pair whose key and value are the same string, so the text shown and
        /// the value stored match. For names "A" and "B", picking "B" sets the bound reference
        /// variable to "B". An empty GeneratorNames gives an empty list.
        /// </summary>
        private void ListGeneratorNames()
        {
            var dataSource = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();

            foreach (string generatorName in GeneratorSettings.GeneratorNames)
            {
                dataSource.Add(new System.Collections.Generic.KeyValuePair<string, string>(generatorName, generatorName));
            }

            // Setup Combobox
            cbxReferenceVariable.DisplayMember = "Key";
            cbxReferenceVariable.ValueMember = "Value";
            // DataSource is set after DisplayMember and ValueMember, so the items are bound with
            // those members from the start.
            cbxReferenceVariable.DataSource = dataSource;
        }
        #endregion




        /// <summary>
        /// Releases the unmanaged resources used by the Windows Forms control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; 
        /// <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Clean-up runs inside a try with an empty catch, so a failure while unhooking or
            // unregistering still lets components and the base control be disposed.
            if (disposing)
            {
                try
                {
                    txtToSpecificCharacter.KeyDown -= textBox_KeyDown;
                    txtFromSpecificCharacter.KeyDown -= textBox_KeyDown;
                    ClearGeneratorSettingsBindings();
                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged;
                    }

                    if(_presenter != null)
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

        #region Component Designer generated code
        /// <summary>
        /// tlpGeneral rows are: 0 for From with a specific character, 1 for the first character, 2
        /// as a 3-pixel spacer, 3 for To with a specific character, and 4 for the last character.
        /// Every radio button sits in a different parent container, so WinForms does not make any
        /// of them mutually exclusive; only the model bindings keep each pair consistent.
        /// </summary>
        private void InitializeComponent()
        {
            txtFromSpecificCharacter = new TextBox();
            cbxReferenceVariable = new CxComboBox();
            txtToSpecificCharacter = new TextBox();
            rdbFromFirstCharacter = new RadioButton();
            rdbFromSpecificCharacter = new RadioButton();
            rdbToLastCharacter = new RadioButton();
            rdbToSpecificCharacter = new RadioButton();
            panRandom = new Panel();
            chkAllowNulls = new CheckBox();
            panGeneral = new Panel();
            tlpGeneral = new TableLayoutPanel();
            lblFromSpecificCharacter = new Label();
            flpFromSpecificCharacter = new FlowLayoutPanel();
            panFromFirstCharacter = new Panel();
            lblToSpecificCharacter = new Label();
            flpToSpecificCharacter = new FlowLayoutPanel();
            lblGenerateValue = new Label();
            lblReferenceVariable = new Label();
            panRandom.SuspendLayout();
            panGeneral.SuspendLayout();
            tlpGeneral.SuspendLayout();
            flpFromSpecificCharacter.SuspendLayout();
            panFromFirstCharacter.SuspendLayout();
            flpToSpecificCharacter.SuspendLayout();
            SuspendLayout();
            // 
            // txtFromSpecificCharacter
            // 
            txtFromSpecificCharacter.AccessibleName = "txtFromSpecificCharacter";
            txtFromSpecificCharacter.Anchor = AnchorStyles.Left;
            txtFromSpecificCharacter.Location = new Point(120, 1);
            txtFromSpecificCharacter.Margin = new Padding(0);
            txtFromSpecificCharacter.Name = "txtFromSpecificCharacter";
            txtFromSpecificCharacter.Size = new Size(59, 20);
            txtFromSpecificCharacter.TabIndex = 6;
            // 
            // cbxReferenceVariable
            // 
            cbxReferenceVariable.AccessibleName = "cbxReferenceVariable";
            cbxReferenceVariable.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cbxReferenceVariable.DrawMode = DrawMode.OwnerDrawFixed;
            cbxReferenceVariable.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxReferenceVariable.FormattingEnabled = true;
            cbxReferenceVariable.Location = new Point(61, 1);
            cbxReferenceVariable.Name = "cbxReferenceVariable";
            cbxReferenceVariable.Size = new Size(306, 21);
            cbxReferenceVariable.TabIndex = 16;
            // 
            // txtToSpecificCharacter
            // 
            txtToSpecificCharacter.AccessibleName = "txtToSpecificCharacter";
            txtToSpecificCharacter.Anchor = AnchorStyles.Left;
            txtToSpecificCharacter.Location = new Point(120, 1);
            txtToSpecificCharacter.Margin = new Padding(0);
            txtToSpecificCharacter.Name = "txtToSpecificCharacter";
            txtToSpecificCharacter.Size = new Size(59, 20);
            txtToSpecificCharacter.TabIndex = 7;
            // 
            // rdbFromFirstCharacter
            // 
            rdbFromFirstCharacter.AccessibleName = "rdbFromFirstCharacter";
            rdbFromFirstCharacter.Anchor = AnchorStyles.Left;
            rdbFromFirstCharacter.AutoSize = true;
            rdbFromFirstCharacter.Location = new Point(3, 3);
            rdbFromFirstCharacter.Name = "rdbFromFirstCharacter";
            rdbFromFirstCharacter.Size = new Size(92, 17);
            rdbFromFirstCharacter.TabIndex = 7;
            rdbFromFirstCharacter.TabStop = true;
            rdbFromFirstCharacter.Text = "First character";
            rdbFromFirstCharacter.UseVisualStyleBackColor = true;
            // 
            // rdbFromSpecificCharacter
            // 
            rdbFromSpecificCharacter.AccessibleName = "rdbFromSpecificCharacter";
            rdbFromSpecificCharacter.Anchor = AnchorStyles.Left;
            rdbFromSpecificCharacter.AutoSize = true;
            rdbFromSpecificCharacter.Location = new Point(3, 3);
            rdbFromSpecificCharacter.Name = "rdbFromSpecificCharacter";
            rdbFromSpecificCharacter.Size = new Size(114, 17);
            rdbFromSpecificCharacter.TabIndex = 0;
            rdbFromSpecificCharacter.TabStop = true;
            rdbFromSpecificCharacter.Text = "Specific character:";
            rdbFromSpecificCharacter.UseVisualStyleBackColor = true;
            // 
            // rdbToLastCharacter
            // 
            rdbToLastCharacter.AccessibleName = "rdbToLastCharacter";
            rdbToLastCharacter.Anchor = AnchorStyles.Left;
            rdbToLastCharacter.AutoSize = true;
            rdbToLastCharacter.Location = new Point(39, 75);
            rdbToLastCharacter.Name = "rdbToLastCharacter";
            rdbToLastCharacter.Size = new Size(93, 17);
            rdbToLastCharacter.TabIndex = 8;
            rdbToLastCharacter.TabStop = true;
            rdbToLastCharacter.Text = "Last character";
            rdbToLastCharacter.UseVisualStyleBackColor = true;
            // 
            // rdbToSpecificCharacter
            // 
            rdbToSpecificCharacter.AccessibleName = "rdbToSpecificCharacter";
            rdbToSpecificCharacter.Anchor = AnchorStyles.Left;
            rdbToSpecificCharacter.AutoSize = true;
            rdbToSpecificCharacter.ImeMode = ImeMode.NoControl;
            rdbToSpecificCharacter.Location = new Point(3, 3);
            rdbToSpecificCharacter.Name = "rdbToSpecificCharacter";
            rdbToSpecificCharacter.Size = new Size(114, 17);
            rdbToSpecificCharacter.TabIndex = 8;
            rdbToSpecificCharacter.TabStop = true;
            rdbToSpecificCharacter.Text = "Specific character:";
            rdbToSpecificCharacter.UseVisualStyleBackColor = true;
            // 
            // panRandom
            // 
            panRandom.AccessibleName = "panRandom";
            panRandom.Controls.Add(chkAllowNulls);
            panRandom.Dock = DockStyle.Top;
            panRandom.Location = new Point(0, 144);
            panRandom.Name = "panRandom";
            panRandom.Size = new Size(370, 20);
            panRandom.TabIndex = 21;
            // 
            // chkAllowNulls
            // 
            chkAllowNulls.AccessibleName = "chkAllowNulls";
            chkAllowNulls.AutoSize = true;
            chkAllowNulls.ImeMode = ImeMode.NoControl;
            chkAllowNulls.Location = new Point(18, 3);
            chkAllowNulls.Name = "chkAllowNulls";
            chkAllowNulls.Size = new Size(133, 17);
            chkAllowNulls.TabIndex = 0;
            chkAllowNulls.Text = "Include random blanks";
            chkAllowNulls.UseVisualStyleBackColor = true;
            // 
            // panGeneral
            // 
            panGeneral.AccessibleName = "panGeneral";
            panGeneral.Controls.Add(tlpGeneral);
            panGeneral.Controls.Add(lblGenerateValue);
            panGeneral.Controls.Add(lblReferenceVariable);
            panGeneral.Controls.Add(cbxReferenceVariable);
            panGeneral.Dock = DockStyle.Top;
            panGeneral.Location = new Point(0, 0);
            panGeneral.Margin = new Padding(0);
            panGeneral.Name = "panGeneral";
            panGeneral.Size = new Size(370, 144);
            panGeneral.TabIndex = 20;
            // 
            // tlpGeneral
            // 
            tlpGeneral.AccessibleName = "tlpGeneral";
            tlpGeneral.AutoSize = true;
            tlpGeneral.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tlpGeneral.ColumnCount = 2;
            tlpGeneral.ColumnStyles.Add(new ColumnStyle());
            tlpGeneral.ColumnStyles.Add(new ColumnStyle());
            tlpGeneral.Controls.Add(lblFromSpecificCharacter, 0, 0);
            tlpGeneral.Controls.Add(flpFromSpecificCharacter, 1, 0);
            tlpGeneral.Controls.Add(panFromFirstCharacter, 1, 1);
            tlpGeneral.Controls.Add(lblToSpecificCharacter, 0, 3);
            tlpGeneral.Controls.Add(flpToSpecificCharacter, 1, 3);
            tlpGeneral.Controls.Add(rdbToLastCharacter, 1, 4);
            tlpGeneral.Location = new Point(13, 46);
            tlpGeneral.Margin = new Padding(0);
            tlpGeneral.Name = "tlpGeneral";
            tlpGeneral.RowCount = 5;
            tlpGeneral.RowStyles.Add(new RowStyle());
            tlpGeneral.RowStyles.Add(new RowStyle());
            tlpGeneral.RowStyles.Add(new RowStyle(SizeType.Absolute, 3F));
            tlpGeneral.RowStyles.Add(new RowStyle());
            tlpGeneral.RowStyles.Add(new RowStyle());
            tlpGeneral.Size = new Size(215, 95);
            tlpGeneral.TabIndex = 21;
            // 
            // lblFromSpecificCharacter
            // 
            lblFromSpecificCharacter.AccessibleName = "lblFromSpecificCharacter";
            lblFromSpecificCharacter.Anchor = AnchorStyles.Left;
            lblFromSpecificCharacter.AutoSize = true;
            lblFromSpecificCharacter.Location = new Point(3, 5);
            lblFromSpecificCharacter.Name = "lblFromSpecificCharacter";
            lblFromSpecificCharacter.Size = new Size(30, 13);
            lblFromSpecificCharacter.TabIndex = 0;
            lblFromSpecificCharacter.Text = "From";
            // 
            // flpFromSpecificCharacter
            // 
            flpFromSpecificCharacter.AccessibleName = "flpFromSpecificCharacter";
            flpFromSpecificCharacter.Anchor = AnchorStyles.Left;
            flpFromSpecificCharacter.AutoSize = true;
            flpFromSpecificCharacter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flpFromSpecificCharacter.Controls.Add(rdbFromSpecificCharacter);
            flpFromSpecificCharacter.Controls.Add(txtFromSpecificCharacter);
            flpFromSpecificCharacter.Location = new Point(36, 0);
            flpFromSpecificCharacter.Margin = new Padding(0);
            flpFromSpecificCharacter.Name = "flpFromSpecificCharacter";
            flpFromSpecificCharacter.Size = new Size(179, 23);
            flpFromSpecificCharacter.TabIndex = 23;
            flpFromSpecificCharacter.WrapContents = false;
            // 
            // panFromFirstCharacter
            // 
            panFromFirstCharacter.AccessibleName = "panFromFirstCharacter";
            panFromFirstCharacter.AutoSize = true;
            panFromFirstCharacter.Controls.Add(rdbFromFirstCharacter);
            panFromFirstCharacter.Location = new Point(36, 23);
            panFromFirstCharacter.Margin = new Padding(0);
            panFromFirstCharacter.Name = "panFromFirstCharacter";
            panFromFirstCharacter.Size = new Size(98, 23);
            panFromFirstCharacter.TabIndex = 22;
            // 
            // lblToSpecificCharacter
            // 
            lblToSpecificCharacter.AccessibleName = "lblToSpecificCharacter";
            lblToSpecificCharacter.Anchor = AnchorStyles.Left;
            lblToSpecificCharacter.AutoSize = true;
            lblToSpecificCharacter.Location = new Point(3, 54);
            lblToSpecificCharacter.Name = "lblToSpecificCharacter";
            lblToSpecificCharacter.Size = new Size(20, 13);
            lblToSpecificCharacter.TabIndex = 20;
            lblToSpecificCharacter.Text = "To";
            // 
            // flpToSpecificCharacter
            // 
            flpToSpecificCharacter.AccessibleName = "flpToSpecificCharacter";
            flpToSpecificCharacter.Anchor = AnchorStyles.Left;
            flpToSpecificCharacter.AutoSize = true;
            flpToSpecificCharacter.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flpToSpecificCharacter.Controls.Add(rdbToSpecificCharacter);
            flpToSpecificCharacter.Controls.Add(txtToSpecificCharacter);
            flpToSpecificCharacter.Location = new Point(36, 49);
            flpToSpecificCharacter.Margin = new Padding(0);
            flpToSpecificCharacter.Name = "flpToSpecificCharacter";
            flpToSpecificCharacter.Size = new Size(179, 23);
            flpToSpecificCharacter.TabIndex = 22;
            flpToSpecificCharacter.WrapContents = false;
            // 
            // lblGenerateValue
            // 
            lblGenerateValue.AccessibleName = "lblGenerateValue";
            lblGenerateValue.AutoSize = true;
            lblGenerateValue.ImeMode = ImeMode.NoControl;
            lblGenerateValue.Location = new Point(3, 29);
            lblGenerateValue.Name = "lblGenerateValue";
            lblGenerateValue.Size = new Size(80, 13);
            lblGenerateValue.TabIndex = 0;
            lblGenerateValue.Text = "Generate value";
            // 
            // lblReferenceVariable
            // 
            lblReferenceVariable.AccessibleName = "lblReferenceVariable";
            lblReferenceVariable.AutoSize = true;
            lblReferenceVariable.ImeMode = ImeMode.NoControl;
            lblReferenceVariable.Location = new Point(3, 4);
            lblReferenceVariable.Name = "lblReferenceVariable";
            lblReferenceVariable.Size = new Size(52, 13);
            lblReferenceVariable.TabIndex = 1;
            lblReferenceVariable.Text = "Based on";
            // 
            // GeneratorSettingsSubstringControl
            // 
            AccessibleName = "GeneratorSettingsSubstringControl";
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panRandom);
            Controls.Add(panGeneral);
            MinimumSize = new Size(370, 180);
            Name = "GeneratorSettingsSubstringControl";
            Size = new Size(370, 196);
            panRandom.ResumeLayout(false);
            panRandom.PerformLayout();
            panGeneral.ResumeLayout(false);
            panGeneral.PerformLayout();
            tlpGeneral.ResumeLayout(false);
            tlpGeneral.PerformLayout();
            flpFromSpecificCharacter.ResumeLayout(false);
            flpFromSpecificCharacter.PerformLayout();
            panFromFirstCharacter.ResumeLayout(false);
            panFromFirstCharacter.PerformLayout();
            flpToSpecificCharacter.ResumeLayout(false);
            flpToSpecificCharacter.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
