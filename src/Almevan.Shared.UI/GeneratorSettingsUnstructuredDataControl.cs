/*
 * A settings panel for one generator. It binds a checkbox to the DecodeFromBase64Format property
 * of a settings model. It turns clicks on its two link labels into events for the presenter, and
 * it passes the model's PropertyChanged notifications on to its own subscribers. The
 * GeneratorSettings setter is the one place where the binding and the model subscription change
 * together. ResetBinding rebuilds the binding on demand. The Show methods open the editors through
 * NavigationManager and return their presenters.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    public partial class GeneratorSettingsUnstructuredDataControl : BaseControl, IGeneratorSettingsUnstructuredDataControlView
    {
        /// <summary>
        /// Set in the constructor; it is unregistered in Dispose if not null.
        /// </summary>
        private GeneratorSettingsUnstructuredDataControlPresenter _presenter;

        /// <summary>
        /// The model the checkbox is bound to; while this is null the checkbox has no binding.
        /// </summary>
        private GeneratorSettingsUnstructuredDataModel _generatorSettings;

        #region IValueGeneratorView

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent runs before RegisterView, so the designer controls already exist
        /// when the presenter receives this view.
        /// </summary>
        public GeneratorSettingsUnstructuredDataControl(GeneratorSettingsUnstructuredDataControlPresenter presenter)
        {
            _presenter = presenter;

            InitializeComponent();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        /// <summary>
        /// Relays the event unchanged, so subscribers see the model as the sender.
        /// </summary>
        private void generatorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnGeneratorSettings_PropertyChanged(sender,e);
        }

        #endregion

        #region Properties

        public GeneratorSettingsUnstructuredDataModel GeneratorSettings
        {
            get { return _generatorSettings; }
            // Unhooks the old model before replacing it, rebinds, then hooks the new one.
            // Assigning the same instance again therefore still leaves exactly one handler
            // attached, and assigning null leaves the checkbox unbound.
            set
            {
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged;
                }
                _generatorSettings = value;
                ResetGeneratorSettingsBindings();
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += generatorSettings_PropertyChanged;
                }
            }
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The empty catch means a failure in this cleanup still lets components and the
                // base class be disposed.
                try
                {
                    ClearGeneratorSettingsBindings();
                    this.btnVariableFilterPatternEditor.LinkClicked -= btnVariableFilterPatternEditor_LinkClicked;
                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= generatorSettings_PropertyChanged;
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

        #endregion

        #region Events

        private void btnVariableFilterPatternEditor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.OnVariableFilterPatternEditor_Clicked(EventArgs.Empty);
        }
        
        /// <summary>
        /// Unlike the other link, this passes on the original sender and link arguments instead of
        /// this and EventArgs.Empty.
        /// </summary>
        private void btnDateTimeFormatEditor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var handler = this.DateTimeFormatEditor_Clicked;
            handler?.Invoke(sender, e);
        }

        public event EventHandler<EventArgs> VariableFilterPatternEditor_Clicked;
        public event EventHandler<EventArgs> DateTimeFormatEditor_Clicked;


        protected void OnVariableFilterPatternEditor_Clicked(EventArgs e)
        {
            if (this.VariableFilterPatternEditor_Clicked != null)
            {
                this.VariableFilterPatternEditor_Clicked.Invoke(this, e);
            }
        }

        #region Bindings

        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.GeneratorSettings_PropertyChanged != null)
            {
                this.GeneratorSettings_PropertyChanged(sender, e);
            }
        }


        /// <summary>
        /// Removes every binding on the checkbox, not only the one added below.
        /// </summary>
        private void ClearGeneratorSettingsBindings()
        {
            this.chkDecodeFromBase64Format.DataBindings.Clear();
        }

        private void ResetGeneratorSettingsBindings()
        {
            // Clearing first keeps repeated calls from adding a second binding for "Checked",
            // which WinForms rejects with an exception.
            ClearGeneratorSettingsBindings();
            if (GeneratorSettings != null)
            {
                // OnPropertyChanged writes to the model as soon as Checked changes, not when the
                // control is validated.
                this.chkDecodeFromBase64Format.DataBindings.Add(
                        "Checked",
                        this.GeneratorSettings,
                        "DecodeFromBase64Format",
                        false,
                        DataSourceUpdateMode.OnPropertyChanged);
            }
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the binding against the current GeneratorSettings without touching the
        /// PropertyChanged subscription.
        /// </summary>
        public void ResetBinding()
        {
            ResetGeneratorSettingsBindings();
        }

        #region IGeneratorSettingsUnstructuredDataControlView

         public VariableFilterPatternEditorControlPresenter ShowVariableFilterPatternEditor(VariableFilterPatternEditorModel data)
        {
            // Opens the editor over this control's TopForm and returns the editor's presenter,
            // which the caller uses to reach the result.
            return NavigationManager.Instance.ShowVariableFilterPatternEditor(this.TopForm, data);
        }

        public DateTimeFormatEditorControlPresenter ShowDateTimeFormatEditor()
        {
            return NavigationManager.Instance.ShowDateTimeFormatEditor(this.TopForm);
        }

        #endregion //IGeneratorSettingsUnstructuredDataControlView

        /// <summary>
        /// Explicit IBaseView member that maps onto Control.Show.
        /// </summary>
        void IBaseView.Show()
        {
            Show();
        }
        #endregion
    }
}
