/*
 * A WinForms user control, built on Telerik controls, edits a GeneratorSettingsDateTimeModel
 * through data bindings and reports changes to listeners through its two public events.
 * InitializeDisplay fills the combo lists. Assigning GeneratorSettings detaches the handler from
 * the old model, rebuilds every binding against the new one and then attaches the handler. Each
 * model PropertyChanged makes the controls re-read their bindings and is re-raised as
 * GeneratorSettings_PropertyChanged. The date-format list can grow: a typed custom format, or the
 * model's own format, is appended as a new entry, and a keep-actual-format entry is added when
 * actual-value reference is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Telerik.WinControls;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;
using Telerik.WinControls.UI;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    public partial class GeneratorSettingsDateTimeControl : BaseControl, IGeneratorSettingsDateTimeControlView
    {
        /// <summary>
        /// Presenter passed in through the constructor; it is given this view and the UI resource
        /// manager.
        /// </summary>
        private GeneratorSettingsDateTimeControlPresenter _presenter;
        /// <summary>
        /// Current model; null means no bindings are set and no PropertyChanged handler is
        /// attached.
        /// </summary>
        private GeneratorSettingsDateTimeModel _generatorSettings;

        /// <summary>
        /// Re-raises the model's own PropertyChanged, with the model as sender, after the controls
        /// have refreshed.
        /// </summary>
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        /// <summary>
        /// Raised when the reset-sequence link is clicked; this control does nothing else with the
        /// click.
        /// </summary>
        public event EventHandler<EventArgs> ResetSequence_Clicked;

        /// <summary>
        /// The presenter is registered only after InitializeComponent, so the child controls
        /// already exist when the presenter gets the view.
        /// </summary>
        public GeneratorSettingsDateTimeControl(GeneratorSettingsDateTimeControlPresenter presenter)
        {
            this._presenter = presenter;
            InitializeComponent();
            this._presenter.RegisterView(this, Resource.ResourceManager);

            // Enter in these three text boxes acts as Tab.
            txtLimitationMin.KeyDown += TextBox_KeyDown;
            txtLimitationMax.KeyDown += TextBox_KeyDown;
            txtIncrementSequence.KeyDown += TextBox_KeyDown;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys pass through unchanged, and Enter is not marked handled.
            if (e.KeyCode == Keys.Enter)
            {
                // Moves focus to the next control in tab order, so Leave and validation on the
                // text box run as with a real Tab.
                System.Windows.Forms.SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Attached only to the current model in the GeneratorSettings setter, so only the current
        /// model's changes reach this handler.
        /// </summary>
        private void generatorSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
            ReadBindings(this);
            // Re-raised only after ReadBindings, so subscribers see controls that already show the
            // new values.
            this.OnGeneratorSettings_PropertyChanged(sender, e);
        }

        #region Event Handlers
        /// <summary>
        /// Commits a format the user typed but did not pick from the list.
        /// </summary>
        private void cbxDateFormat_Leave(object sender, EventArgs e)
        {
            try
            {
                // With no selected item, an empty pair is used, so FormatSelected.Value is empty
                // only when nothing is selected. The keep-actual-format entry has an empty Key but
                // a non-empty display Value, so selecting it does not pass the check below.
                var FormatSelected = cbxDateFormat.SelectedItem != null ? (KeyValuePair<string, string>)cbxDateFormat.SelectedItem : new KeyValuePair<string, string>(string.Empty, string.Empty);
                // Example: the user types "dd.MM.yyyy" and no item is selected, so DateFormat
                // becomes "dd.MM.yyyy". ResetBindingToDateOutputFormat then appends the pair
                // ("dd.MM.yyyy", "dd.MM.yyyy") and rebinds, so the combo selects it. If the text
                // already equals DateFormat, nothing happens.
                if (this.GeneratorSettings != null && string.IsNullOrEmpty(FormatSelected.Value) && GeneratorSettings.DateFormat != cbxDateFormat.Text)
                {
                    this.GeneratorSettings.DateFormat = cbxDateFormat.Text;
                    this.ResetBindingToDateOutputFormat();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so leaving the combo never throws to the
                // caller.
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Only forwards the click through ResetSequence_Clicked.
        /// </summary>
        private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnResetSequence_Clicked(sender, e);
        }
        #endregion

        #region Public API
        /// <summary>
        /// Assigning this property is what binds the control to a model; assigning null clears all
        /// bindings.
        /// </summary>
        public GeneratorSettingsDateTimeModel GeneratorSettings
        {
            get
            {
                return this._generatorSettings;
            }
            set
            {
                // Detaching first keeps a replaced model from still refreshing this control.
                if (this._generatorSettings != null)
                {
                    this._generatorSettings.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }
                this._generatorSettings = value;
                // Bindings are rebuilt before the handler is attached, so the PropertyChanged
                // events raised while binding do not trigger ReadBindings or listeners.
                this.ResetGeneratorSettingsBindings();
                if (this._generatorSettings != null)
                {
                    this._generatorSettings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(generatorSettings_PropertyChanged);
                }
            }
        }
        #endregion

        #region IGeneratorSettingsDateTimeControlView Members (IBaseView)
        /// <summary>
        /// Must run before a model is bound: the SelectedValue bindings and
        /// ResetBindingToDateOutputFormat rely on these data sources.
        /// </summary>
        public void InitializeDisplay()
        {
            #region cbxDateModifier
            // One entry per enum value, shown by display name, with the enum value as
            // SelectedValue.
            var list = new List<KeyValuePair<string, DateGeneratorInterval>>();
            foreach (DateGeneratorInterval dateGeneratorInterval in System.Enum.GetValues(typeof(DateGeneratorInterval)))
            {
                list.Add(new KeyValuePair<string, DateGeneratorInterval>(DateGeneratorIntervalUtil.GetDisplayName(dateGeneratorInterval), dateGeneratorInterval));
            }
            cbxDateModifier.DataSource = list;
            cbxDateModifier.DisplayMember = "Key";
            cbxDateModifier.ValueMember = "Value";
            #endregion
            #region cbxDateFormat
            // Built-in formats use the same string as Key and Value, so SelectedValue is the .NET
            // format string itself.
            var dateFormat = new List<KeyValuePair<string, string>>();
            dateFormat.Add(new KeyValuePair<string, string>("yyyyMMddHHmmss", "yyyyMMddHHmmss"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyyMMdd HHmmss", "yyyyMMdd HHmmss"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyyMMddHHmm", "yyyyMMddHHmm"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyyMMdd HHmm", "yyyyMMdd HHmm"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyyMMdd", "yyyyMMdd"));

            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-dd HH:mm", "yyyy-MM-dd HH:mm"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm:sszzz", "yyyy-MM-ddTHH:mm:sszzz"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm:ssZ", "yyyy-MM-ddTHH:mm:ssZ"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.fff"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm:ss.fffzzz", "yyyy-MM-ddTHH:mm:ss.fffzzz"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm:ss.fffZ", "yyyy-MM-ddTHH:mm:ss.fffZ"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-ddTHH:mm", "yyyy-MM-ddTHH:mm"));
            dateFormat.Add(new KeyValuePair<string, string>("yyyy-MM-dd", "yyyy-MM-dd"));

            cbxDateFormat.DataSource = dateFormat;
            cbxDateFormat.DisplayMember = "Value";
            // SelectedValue comes from Key, which is the format string, or empty for the
            // keep-actual-format entry.
            cbxDateFormat.ValueMember = "Key";
            #endregion
            #region cbxIncrementSequenceDateModifier
            // A new list instance, not the one used by cbxDateModifier. WinForms controls bound to
            // the same list share one currency manager, and their selections would move together.
            list = new List<KeyValuePair<string, DateGeneratorInterval>>();
            foreach (DateGeneratorInterval dateGeneratorInterval in System.Enum.GetValues(typeof(DateGeneratorInterval)))
            {
                list.Add(new KeyValuePair<string, DateGeneratorInterval>(DateGeneratorIntervalUtil.GetDisplayName(dateGeneratorInterval), dateGeneratorInterval));
            }
            cbxIncrementSequenceDateModifier.DataSource = list;
            cbxIncrementSequenceDateModifier.DisplayMember = "Key";
            cbxIncrementSequenceDateModifier.ValueMember = "Value";
            #endregion
        }

        /// <summary>
        /// Rebinds the current model, for example after its lists or flags changed outside a
        /// property change.
        /// </summary>
        public void ResetBinding()
        {
            this.ResetGeneratorSettingsBindings();
        } 
        #endregion

        #region Event Invokation
        /// <summary>
        /// No-op when nobody subscribed.
        /// </summary>
        private void OnGeneratorSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (this.GeneratorSettings_PropertyChanged != null)
            {
                this.GeneratorSettings_PropertyChanged(sender, e);
            }
        }
        /// <summary>
        /// No-op when nobody subscribed.
        /// </summary>
        private void OnResetSequence_Clicked(object sender, EventArgs e)
        {
            if (this.ResetSequence_Clicked != null)
            {
                this.ResetSequence_Clicked(sender, e);
            }
        } 
        #endregion

        #region Helper Functions
        /// <summary>
        /// Every control bound in ResetGeneratorSettingsBindings is listed here. A control left out
        /// would keep its old binding, and binding the same property again makes DataBindings.Add
        /// throw.
        /// </summary>
        private void ClearGeneratorSettingsBindings()
        {
            rdbRandomly.DataBindings.Clear();
            rdbSequentially.DataBindings.Clear();
            txtLimitationMin.DataBindings.Clear();
            txtLimitationMax.DataBindings.Clear();
            cbxDateModifier.DataBindings.Clear();
            panReferenceActualValue.DataBindings.Clear();
            panReferenceVariable.DataBindings.Clear();
            rdbReferenceNow.DataBindings.Clear();
            rdbReferenceActualValue.DataBindings.Clear();
            rdbReferenceSpecificDate.DataBindings.Clear();
            rdbReferenceVariable.DataBindings.Clear();
            datReferenceSpecificDate.DataBindings.Clear();
            cbxReferenceVariable.DataBindings.Clear();
            cbxDateFormat.DataBindings.Clear();
            panRandom.DataBindings.Clear();
            chkAllowNulls.DataBindings.Clear();
            panSequence.DataBindings.Clear();
            txtIncrementSequence.DataBindings.Clear();
            cbxIncrementSequenceDateModifier.DataBindings.Clear();
            rdbIsSequenceNew.DataBindings.Clear();
            rdbIsSequenceContinue.DataBindings.Clear();
            panPreviousValue.DataBindings.Clear();
            lblPreviousValue.DataBindings.Clear();
            panIsSequenceNew.DataBindings.Clear();
            panIsSequenceContinue.DataBindings.Clear();

            //Clear validation:
            txtLimitationMin.ValidationConstraint = null;
            // Constraints come from the model, so they are cleared along with the bindings and not
            // left pointing at a previous model.
            txtLimitationMax.ValidationConstraint = null;
        }

        /// <summary>
        /// Always clears first, so calling it twice in a row leaves one binding per control
        /// property.
        /// </summary>
        private void ResetGeneratorSettingsBindings()
        {
            ClearGeneratorSettingsBindings();
            if (this.GeneratorSettings != null)
            {
                // The variable list is filled before cbxReferenceVariable's SelectedValue binding,
                // so the bound value can match an item.
                ListVariableNames();
                // Read-only models disable whole panels; bindings are still added so the values
                // show.
                this.panGeneral.Enabled = !GeneratorSettings.IsReadOnly;
                (rdbRandomly).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_RANDOM, false, DataSourceUpdateMode.OnPropertyChanged);
                (rdbSequentially).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_SEQUENCE, false, DataSourceUpdateMode.OnPropertyChanged);
                (txtLimitationMin).DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_LIMITATION_MIN, false, DataSourceUpdateMode.OnPropertyChanged);
                (txtLimitationMax).DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_LIMITATION_MAX, false, DataSourceUpdateMode.OnPropertyChanged);
                // Bindings with DataSourceUpdateMode.Never only drive Visible or Enabled from the
                // model and never write back.
                cbxDateModifier.DataBindings.Add("SelectedValue", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_DATE_MODIFIER, false, DataSourceUpdateMode.OnPropertyChanged);
                this.panReference.Enabled = !GeneratorSettings.IsReadOnly;
                (panReferenceActualValue).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_ACTUAL_VALUE_ENABLED, false, DataSourceUpdateMode.Never);
                (panReferenceVariable).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_VARIABLE_ENABLED, false, DataSourceUpdateMode.Never);
                (rdbReferenceNow).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_NOW, false, DataSourceUpdateMode.OnPropertyChanged);
                (rdbReferenceActualValue).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_ACTUAL_VALUE, false, DataSourceUpdateMode.OnPropertyChanged);
                (rdbReferenceSpecificDate).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_SPECIFIC_DATE, false, DataSourceUpdateMode.OnPropertyChanged);
                (rdbReferenceVariable).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_VARIABLE, false, DataSourceUpdateMode.OnPropertyChanged);
                (datReferenceSpecificDate).DataBindings.Add("Enabled", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_SPECIFIC_DATE, false, DataSourceUpdateMode.Never);
                (datReferenceSpecificDate).DataBindings.Add("Value", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_REFERENCE_SPECIFIC_DATE, false, DataSourceUpdateMode.OnPropertyChanged);
                (cbxReferenceVariable).DataBindings.Add("Enabled", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_REFERENCE_VARIABLE, false, DataSourceUpdateMode.Never);
                (cbxReferenceVariable).DataBindings.Add("SelectedValue", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_REFERENCE_VARIABLE, false, DataSourceUpdateMode.OnPropertyChanged);
                this.panDateFormat.Enabled = !GeneratorSettings.IsReadOnly;
                // The date-format binding needs its own method because the combo's list may first
                // have to grow to contain the model's format.
                this.ResetBindingToDateOutputFormat();
                this.panRandom.Enabled = !GeneratorSettings.IsReadOnly;
                (panRandom).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_RANDOM, false, DataSourceUpdateMode.Never);
                (chkAllowNulls).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_ALLOW_NULL, false, DataSourceUpdateMode.OnPropertyChanged);
                this.panSequence.Enabled = !GeneratorSettings.IsReadOnly;
                (panSequence).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_SEQUENCE, false, DataSourceUpdateMode.Never);
                (txtIncrementSequence).DataBindings.Add("Text", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_INCREMENT_SEQUENCE_VALUE, false, DataSourceUpdateMode.OnPropertyChanged);
                (cbxIncrementSequenceDateModifier).DataBindings.Add("SelectedValue", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_INCREMENT_SEQUENCE_DATE_MODIFIER, false, DataSourceUpdateMode.OnPropertyChanged);
                (rdbIsSequenceNew).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_SEQUENCE_NEW, false, DataSourceUpdateMode.OnPropertyChanged);
                (rdbIsSequenceContinue).DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_SEQUENCE_CONTINUE, false, DataSourceUpdateMode.OnPropertyChanged);
                (panPreviousValue).DataBindings.Add("Enabled", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_IS_SEQUENCE_CONTINUE, false, DataSourceUpdateMode.Never);
                (lblPreviousValue).DataBindings.Add("Text", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_PREVIOUS_VALUE, false, DataSourceUpdateMode.OnPropertyChanged);
                (panIsSequenceNew).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);
                (panIsSequenceContinue).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);
                (panPreviousValue).DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);

                //Set validation:
                txtLimitationMin.ValidationConstraint = GeneratorSettings.LimitationMinConstraint;
                // Both constraints are taken from the model on each rebind.
                txtLimitationMax.ValidationConstraint = GeneratorSettings.LimitationMaxConstraint;
            }
        }

        /// <summary>
        /// Called on every rebind and after a typed format is committed. It can change the list
        /// contents and then reattaches the SelectedValue binding.
        /// </summary>
        private void ResetBindingToDateOutputFormat()
        {
            cbxDateFormat.DataBindings.Clear();

            // If InitializeDisplay has not set the list, this block is skipped and only the
            // binding is added.
            if (cbxDateFormat.DataSource is List<KeyValuePair<string, string>> dateFormatDataSource)
            {
                bool requireToReset = false;
                if (GeneratorSettings.IsReferenceActualValueEnabled)
                {
                    // The keep-actual-format entry has an empty Key, so selecting it writes an
                    // empty DateFormat. It is added at most once.
                    if (!dateFormatDataSource.Any(p => p.Key == string.Empty))
                    {
                        dateFormatDataSource.Add(new KeyValuePair<string, string>(string.Empty, ResourceUtil.GetResource(global::Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblGeneratorSettingsDateTimeControl_KeepActualFieldFormat")));
                        requireToReset = true;
                    }
                }
                // Contains compares both Key and Value, which are equal for format entries.
                // Example: with DateFormat "HH:mm" not in the list, the pair ("HH:mm", "HH:mm") is
                // appended.
                if (!string.IsNullOrEmpty(GeneratorSettings.DateFormat) && !dateFormatDataSource.Contains(new KeyValuePair<string, string>(GeneratorSettings.DateFormat, GeneratorSettings.DateFormat)))
                {
                    dateFormatDataSource.Add(new KeyValuePair<string, string>(GeneratorSettings.DateFormat, GeneratorSettings.DateFormat));
                    requireToReset = true;
                }
                if (requireToReset)
                {
                    // The same List<T> was changed in place, and a List<T> raises no change
                    // notifications, so the source is detached, the items cleared and the list
                    // reassigned to make the combo show the new entries.
                    cbxDateFormat.DataSource = null;
                    cbxDateFormat.Items.Clear();
                    cbxDateFormat.DataSource = dateFormatDataSource;
                    cbxDateFormat.DisplayMember = "Value";
                    cbxDateFormat.ValueMember = "Key";
                }
            }

            // Reattached after any list rebuild. With no selection, null is written to DateFormat.
            cbxDateFormat.DataBindings.Add(new Binding("SelectedValue", GeneratorSettings, GeneratorSettingsDateTimeModel.PROPERTY_DATE_FORMAT, false, DataSourceUpdateMode.OnPropertyChanged) { DataSourceNullValue = null });
        }

        /// <summary>
        /// Rebuilt from the model on each rebind, with each variable name as both display text and
        /// value.
        /// </summary>
        private void ListVariableNames()
        {
            var variableDataSource = new List<KeyValuePair<string, string>>();
            foreach (var variableName in GeneratorSettings.VariableNames)
            {
                variableDataSource.Add(new KeyValuePair<string, string>(variableName, variableName));
            }
            cbxReferenceVariable.DisplayMember = "Key";
            cbxReferenceVariable.ValueMember = "Value";
            // DisplayMember and ValueMember are set before the DataSource.
            cbxReferenceVariable.DataSource = variableDataSource;
        } 
        #endregion

        /// <summary>
        /// The IBaseView contract's Show is satisfied by the control's own Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }
    }
}
