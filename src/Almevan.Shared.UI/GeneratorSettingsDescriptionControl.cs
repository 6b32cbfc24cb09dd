/*
 * Generic base for generator settings views that have nothing to edit: they show only a fixed
 * description label. A subclass passes the description text and an unregister delegate to the
 * constructor. The view tracks its current model, passes the model's PropertyChanged events on,
 * and enables itself unless the model is read-only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Settings of a generator that has none to edit: the control says what the generator does.
    /// </summary>
    public abstract class GeneratorSettingsDescriptionControl<TModel, TVariable> : BaseControl
        where TModel : GeneratorSettingsModel<TVariable>
        where TVariable : Variable
    {
        #region Member Variables
        private readonly Action _unregisterView;
        private TModel _generatorSettings;
        private Label lblDescription;
        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// unregisterView is stored and invoked when the control is disposed; Name takes the
        /// runtime type name, so each subclass gets its own name.
        /// </summary>
        protected GeneratorSettingsDescriptionControl(Action unregisterView, string description)
        {
            _unregisterView = unregisterView;
            lblDescription = new Label { Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(3), Name = "lblDescription", Text = description };
            BackColor = Color.White;
            Controls.Add(lblDescription);
            Name = GetType().Name;
        }

        #endregion

        #region Properties

        public TModel GeneratorSettings
        {
            get
            {
                return _generatorSettings;
            }
            // Moves the PropertyChanged subscription from the old model to the new one and
            // refreshes the enabled state.
            set
            {
                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged -= GeneratorSettings_PropertyChangedHandler;
                }

                _generatorSettings = value;
                ResetBinding();

                if (_generatorSettings != null)
                {
                    _generatorSettings.PropertyChanged += GeneratorSettings_PropertyChangedHandler;
                }
            }
        }

        #endregion

        #region Methods

        public virtual void ResetBinding()
        {
            // A null model leaves the control enabled; virtual, so subclasses can extend the
            // refresh.
            Enabled = _generatorSettings == null || !_generatorSettings.IsReadOnly;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The model is passed on as the sender.
        /// </summary>
        private void GeneratorSettings_PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }

        #endregion

        /// <summary>
        /// When disposing, unhooks the model and calls the unregister delegate passed to the
        /// constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_generatorSettings != null)
                    {
                        _generatorSettings.PropertyChanged -= GeneratorSettings_PropertyChangedHandler;
                    }
                    _unregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
