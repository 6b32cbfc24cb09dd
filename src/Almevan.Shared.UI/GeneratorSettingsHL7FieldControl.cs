/*
 * A WinForms view for the HL7 field generator that shows a fixed description and offers no inputs
 * to edit. Setting GeneratorSettings moves the PropertyChanged subscription from the old model to
 * the new one. Each model change is re-raised as GeneratorSettings_PropertyChanged, keeping the
 * model as sender. The presenter is registered in the constructor and unregistered in Dispose.
 * Dispose also unhooks the model, so the model no longer holds this control through its handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of the HL7Field generator: it has none to edit; the control says what the generator does.
    /// </summary>
    public class GeneratorSettingsHL7FieldControl : BaseControl, IGeneratorSettingsHL7FieldControlView
    {
        #region Member Variables
        /// <summary>
        /// Kept so that Dispose can unregister this view from the same presenter.
        /// </summary>
        private readonly GeneratorSettingsHL7FieldControlPresenter _presenter;
        private GeneratorSettingsHL7FieldModel _generatorSettings;
        private Label lblDescription;
        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        #endregion

        #region Constructor

        public GeneratorSettingsHL7FieldControl(GeneratorSettingsHL7FieldControlPresenter presenter)
        {
            _presenter = presenter;
            // Docked at the top with AutoSize, so the label takes the height its text needs.
            lblDescription = new Label { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(3), Name = "lblDescription", Text = "Generates the value of the HL7 field the variable points at." };
            BackColor = Color.White;
            Controls.Add(lblDescription);
            Name = "GeneratorSettingsHL7FieldControl";
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public GeneratorSettingsHL7FieldModel GeneratorSettings
        {
            get
            {
                return _generatorSettings;
            }
            set
            {
                // The old model is unhooked first; otherwise it would keep raising events into
                // this control after being replaced.
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= GeneratorSettings_PropertyChangedHandler;
                }

                _generatorSettings = value;
                // Enabled is refreshed for the new model before its handler is attached.
                ResetBinding();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += GeneratorSettings_PropertyChangedHandler;
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the segment and field repetitions are offered (message maker).
        /// </summary>
        public bool ShowSegmentAndFieldRepetition { get; set; }

        #endregion

        #region Methods

        public void ResetBinding()
        {
            // A null model leaves the control enabled; only a non-null read-only model disables
            // it.
            Enabled = _generatorSettings == null || !_generatorSettings.IsReadOnly;
        }

        #endregion

        #region Event Handlers

        private void GeneratorSettings_PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // The model, not this control, is passed on as sender.
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The empty catch swallows any exception here, so disposal never throws out of this
            // method.
            try
            {
                if (disposing)
                {
                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= GeneratorSettings_PropertyChangedHandler;
                    }
                    // Detaches this view from its presenter; the null check skips the call when no
                    // presenter was given.
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
