/*
 * Presents and edits the settings of a generator whose values come from an SQL query, binding
 * radio buttons, check boxes, limit boxes and panels to a GeneratorSettingsSQLQueryModel and
 * hosting an SQL query control inside panSQL. The constructor registers the view with its
 * presenter. Assigning GeneratorSettings unhooks the previous model, rebinds every control and
 * subscribes to the new model's PropertyChanged. Each model change rereads the bindings and is
 * passed on through GeneratorSettings_PropertyChanged. A control placed by AddControl gets its
 * bindings only on the next rebind, such as ResetBinding.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI {
    public partial class GeneratorSettingsSQLQueryControl : BaseControl, IGeneratorSettingsSQLQueryControlView, IBaseView {
        /// <summary>
        /// Registered in the constructor and unregistered in Dispose.
        /// </summary>
        private GeneratorSettingsSQLQueryControlPresenter _presenter;
        /// <summary>
        /// Model currently bound; null until GeneratorSettings is first assigned.
        /// </summary>
        private GeneratorSettingsSQLQueryModel _generatorSettings;

        /// <summary>
        /// Raised after every change of the bound model, with the model's own sender and arguments.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<EventArgs> ResetSequence_Clicked;

        /// <summary>
        /// InitializeComponent runs first, so the child controls already exist when the view is
        /// handed to the presenter.
        /// </summary>
        public GeneratorSettingsSQLQueryControl(GeneratorSettingsSQLQueryControlPresenter presenter) {
            _presenter = presenter;
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);

            txtLimitationMin.KeyDown += TextBox_KeyDown;
            txtLimitationMax.KeyDown += TextBox_KeyDown;
            btnResetSequence.LinkClicked += btnResetSequence_LinkClicked;
        }

        /// <summary>
        /// Enter in a limit box queues a Tab keystroke, moving focus to the next control as if the
        /// user had tabbed out.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
            if(e.KeyCode == Keys.Return) {
                SendKeys.Send("{TAB}");
            }
        }

        private void GeneratorSettingsModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
            ReadBindings(this);
            // Listeners are notified only after ReadBindings has run.
            OnGeneratorSettings_PropertyChanged(sender, e);
        }

        private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OnResetSequence_Clicked(sender, e);
        }

        public GeneratorSettingsSQLQueryModel GeneratorSettings {
            get { return _generatorSettings; }
            // The old model is unsubscribed first, so it stops driving this view; the new one is
            // subscribed only after the controls are bound to it.
            set {
                if(_generatorSettings != null) {
                    _generatorSettings.PropertyChanged -= GeneratorSettingsModel_PropertyChanged;
                }

                _generatorSettings = value;
                ResetGeneratorSettingsBindings();
                _generatorSettings.PropertyChanged += GeneratorSettingsModel_PropertyChanged;
            }
        }

        /// <summary>
        /// Delegates to the NavigationManager singleton, passing this view.
        /// </summary>
        public SQLQueryControlPresenter ShowSQLQueryControl() {
            return NavigationManager.Instance.ShowSQLQueryControl(this);
        }

        public void ResetBinding() {
            ResetGeneratorSettingsBindings();
        }

        /// <summary>
        /// A null control is ignored and leaves the panel unchanged. The loop walks a copied list,
        /// so disposing a child, which can remove it from panSQL.Controls, does not alter the
        /// sequence being enumerated.
        /// </summary>
        public void AddControl(Control control) {
            if(control != null) {
                foreach(Control sqlControl in CollectionUtil.GetListFromEnumerator<Control>(panSQL.Controls.GetEnumerator())) {
                    sqlControl.Dispose();
                }

                control.Dock = DockStyle.Fill;
                panSQL.Controls.Clear();
                panSQL.Controls.Add(control);
            }
        }

        /// <summary>
        /// Raises the event only when it has subscribers.
        /// </summary>
        private void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(GeneratorSettings_PropertyChanged != null) {
                GeneratorSettings_PropertyChanged(sender, e);
            }
        }

        private void OnResetSequence_Clicked(object sender, EventArgs e) {
            if(ResetSequence_Clicked != null) {
                ResetSequence_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Returns the first SQLQueryControl among panSQL's children, or null if none is hosted.
        /// </summary>
        private SQLQueryControl GetSQLQueryControl() {
            return CollectionUtil.GetListFromEnumerator<Control>(panSQL.Controls.GetEnumerator()).FirstOrDefault(p => p is SQLQueryControl) as SQLQueryControl;
        }

        /// <summary>
        /// Removes every binding that ResetGeneratorSettingsBindings adds, along with both
        /// validation constraints. WinForms throws if a control property that is already bound is
        /// bound again, so each rebind must start from this cleared state.
        /// </summary>
        private void ClearGeneratorSettingsBindings() {
            rdbRandomly.DataBindings.Clear();
            rdbSequentially.DataBindings.Clear();
            chkUseLimitation.DataBindings.Clear();
            txtLimitationMin.DataBindings.Clear();
            txtLimitationMax.DataBindings.Clear();
            panRandom.DataBindings.Clear();
            chkAllowNulls.DataBindings.Clear();
            panSequence.DataBindings.Clear();
            rdbIsSequenceNew.DataBindings.Clear();
            rdbIsSequenceContinue.DataBindings.Clear();
            panPreviousValue.DataBindings.Clear();
            panIsSequenceNew.DataBindings.Clear();
            panIsSequenceContinue.DataBindings.Clear();

            SQLQueryControl control = GetSQLQueryControl();
            if(control != null) {
                control.DataBindings.Clear();
            }

            txtLimitationMin.ValidationConstraint = null;
            txtLimitationMax.ValidationConstraint = null;
        }

        /// <summary>
        /// OnPropertyChanged bindings write a control change into the model at once. Never bindings
        /// only carry model values into Enabled or Visible. With IsReadOnly true, panGeneral,
        /// panRandom and panSequence are disabled and the SQL control is read-only, yet all of them
        /// still show the model's values.
        /// </summary>
        private void ResetGeneratorSettingsBindings() {
            ClearGeneratorSettingsBindings();

            if(GeneratorSettings != null) {
                panGeneral.Enabled = !GeneratorSettings.IsReadOnly;

                //General
                rdbRandomly.DataBindings.Add("Checked", GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.OnPropertyChanged);
                rdbSequentially.DataBindings.Add("Checked", GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.OnPropertyChanged);
                chkUseLimitation.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_USE_LIMITATION, false, DataSourceUpdateMode.OnPropertyChanged);
                // Both limit boxes are enabled only while the model's use-limitation property is
                // true.
                txtLimitationMin.DataBindings.Add("Enabled", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_USE_LIMITATION, false, DataSourceUpdateMode.Never);
                txtLimitationMin.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_LIMITATION_MIN, false, DataSourceUpdateMode.OnPropertyChanged);
                txtLimitationMax.DataBindings.Add("Enabled", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_USE_LIMITATION, false, DataSourceUpdateMode.Never);
                txtLimitationMax.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_LIMITATION_MAX, false, DataSourceUpdateMode.OnPropertyChanged);

                //Random
                panRandom.Enabled = !GeneratorSettings.IsReadOnly;
                // The random options are visible only in random mode, and the sequence options
                // only in sequence mode.
                panRandom.DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_IS_RANDOM, false, DataSourceUpdateMode.Never);
                chkAllowNulls.DataBindings.Add("Checked", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_ALLOW_NULL, false, DataSourceUpdateMode.OnPropertyChanged);

                //Sequence
                panSequence.Enabled = !GeneratorSettings.IsReadOnly;
                panSequence.DataBindings.Add("Visible", GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.Never);
                rdbIsSequenceNew.DataBindings.Add("Checked", GeneratorSettings, "IsSequenceNew", false, DataSourceUpdateMode.OnPropertyChanged);
                rdbIsSequenceContinue.DataBindings.Add("Checked", GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.OnPropertyChanged);
                // panPreviousValue is enabled by IsSequenceContinue but shown only when continuing
                // a sequence is enabled, the same condition that shows the new and continue
                // panels.
                panPreviousValue.DataBindings.Add("Enabled", GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.Never);
                panIsSequenceNew.DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);
                panIsSequenceContinue.DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);
                panPreviousValue.DataBindings.Add("Visible", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_SEQUENCE_CONTINUE_ENABLED, false, DataSourceUpdateMode.Never);

                //SQL
                SQLQueryControl control = GetSQLQueryControl();
                if(control != null) {
                    control.ReadOnly = GeneratorSettings.IsReadOnly;
                    control.DataBindings.Add("DatabaseConnectionName", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_DATABASE_CONNECTION_NAME, false, DataSourceUpdateMode.OnPropertyChanged);
                    control.DataBindings.Add("Query", GeneratorSettings, GeneratorSettingsSQLQueryModel.PROPERTY_SQL_QUERY, false, DataSourceUpdateMode.OnPropertyChanged);
                }

                // Constraints are taken from the model on every rebind and set to null again when
                // bindings are cleared.
                txtLimitationMin.ValidationConstraint = GeneratorSettings.LimitationMinConstraint;
                txtLimitationMax.ValidationConstraint = GeneratorSettings.LimitationMaxConstraint;
            }
        }

        /// <summary>
        /// Handlers, bindings and the model subscription are released so the model keeps no
        /// reference to the disposed view. Exceptions there are swallowed so that components and
        /// the base class are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing) {
                try {
                    txtLimitationMin.KeyDown -= TextBox_KeyDown;
                    txtLimitationMax.KeyDown -= TextBox_KeyDown;
                    btnResetSequence.LinkClicked -= btnResetSequence_LinkClicked;

                    ClearGeneratorSettingsBindings();

                    if(_generatorSettings != null) {
                        _generatorSettings.PropertyChanged -= GeneratorSettingsModel_PropertyChanged;
                    }

                    if(_presenter != null) {
                        _presenter.UnregisterView();
                    }
                }
                catch { }
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Explicit interface member forwarding to Control.Show.
        /// </summary>
        void IBaseView.Show() {
            this.Show();
        }
    }
}
