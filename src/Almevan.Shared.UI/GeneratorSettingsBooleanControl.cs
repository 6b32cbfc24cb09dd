/*
 * Settings view for the boolean generator: a label shows the sequence's previous value and a link
 * asks for the sequence to be reset. Setting GeneratorSettings moves the PropertyChanged
 * subscription from the old model to the new one and rebinds the view through ResetBinding. Every
 * property change of the current model is passed on as GeneratorSettings_PropertyChanged, with the
 * model as sender. The row is shown only when SequenceContinueEnabled is true, and the reset link
 * is disabled when the model is read-only.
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
    /// Settings of the boolean generator: the previous value of its sequence and the link resetting the sequence.
    /// </summary>
    public class GeneratorSettingsBooleanControl : BaseControl, IGeneratorSettingsBooleanControlView
    {
        #region Member Variables
        private readonly GeneratorSettingsBooleanControlPresenter _presenter;
        private GeneratorSettingsBooleanModel _generatorSettings;
        private FlowLayoutPanel flpMain;
        private Label lblPreviousValue;
        private System.Windows.Forms.LinkLabel btnResetSequence;
        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        public event EventHandler<EventArgs> ResetSequence_Clicked;

        #endregion

        #region Constructor

        public GeneratorSettingsBooleanControl(GeneratorSettingsBooleanControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeControls();
            // Controls are built before RegisterView so the view handed to the presenter is
            // complete.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public GeneratorSettingsBooleanModel GeneratorSettings
        {
            get
            {
                return _generatorSettings;
            }
            set
            {
                // Unhooking the previous model first means a replaced model no longer raises
                // events through this view.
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

        /// <summary>
        /// Public so it can be called again: SequenceContinueEnabled and IsReadOnly are read only
        /// at this point, so later changes to them show only after another ResetBinding.
        /// </summary>
        public void ResetBinding()
        {
            lblPreviousValue.DataBindings.Clear();
            if (_generatorSettings != null)
            {
                // DataSourceUpdateMode.Never makes the binding one way: the label follows the
                // model's previous value and never writes back.
                lblPreviousValue.DataBindings.Add("Text", _generatorSettings, GeneratorSettingsBooleanModel.PROPERTY_PREVIOUS_VALUE, false, DataSourceUpdateMode.Never);
                flpMain.Visible = _generatorSettings.SequenceContinueEnabled;
                btnResetSequence.Enabled = !_generatorSettings.IsReadOnly;
            }
        }

        private void InitializeControls()
        {
            lblPreviousValue = new Label { AutoSize = true, Name = "lblPreviousValue", Margin = new Padding(3, 3, 10, 0) };
            btnResetSequence = new System.Windows.Forms.LinkLabel { AutoSize = true, Text = "Reset sequence", Name = "btnResetSequence" };
            btnResetSequence.LinkClicked += btnResetSequence_LinkClicked;
            flpMain = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Name = "flpMain" };
            flpMain.Controls.Add(new Label { Text = "Previous value:", AutoSize = true, Margin = new Padding(3, 3, 0, 0) });
            flpMain.Controls.Add(lblPreviousValue);
            flpMain.Controls.Add(btnResetSequence);

            BackColor = Color.White;
            Controls.Add(flpMain);
            Name = "GeneratorSettingsBooleanControl";
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The model is passed on as the sender, not this control.
        /// </summary>
        private void GeneratorSettings_PropertyChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            GeneratorSettings_PropertyChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// The link only raises ResetSequence_Clicked; resetting is up to the handler.
        /// </summary>
        private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ResetSequence_Clicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// When disposing, unhooks the model's PropertyChanged and unregisters from the presenter.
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
                    _presenter?.UnregisterView();
                }
                base.Dispose(disposing);
            }
            catch { }
        }
    }
}
