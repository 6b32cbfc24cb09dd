/*
 * Builds the content of the de-identification dialog as a passive view. It holds a read-only
 * settings text box with browse and edit buttons, plus an OK/Cancel row, and turns each click into
 * a view event for the presenter. The presenter registers at the end of construction and supplies
 * a DeIdentificationProcessModel through the DeIdentificationProcess property. The control listens
 * to that model's PropertyChanged, redraws the text and button states from it, and passes the
 * change on. It also hooks FormClosing on the form that hosts it, so the presenter can cancel the
 * close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Button = Almevan.Shared.UI.Button;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Content of the de-identification dialog of the message editor: the de-identification settings file, with
    /// buttons to browse for it, edit it, de-identify and cancel.
    /// </summary>
    public class DeIdentificationProcessControl : BaseControl, IDeIdentificationProcessControlView
    {
        #region Members

        private readonly DeIdentificationProcessControlPresenter _presenter;
        private readonly TextBox _txtDeIdSettings;
        private readonly Button _btnBrowse;
        private readonly Button _btnEdit;
        private readonly Button _btnOk;
        private readonly Button _btnCancel;
        /// <summary>
        /// Model now shown; the setter keeps one PropertyChanged subscription on it, moved whenever
        /// the model is replaced.
        /// </summary>
        private DeIdentificationProcessModel _deIdentificationProcess;
        /// <summary>
        /// Form whose FormClosing is hooked, kept so the handler can be detached from it when the
        /// parent changes.
        /// </summary>
        private Form _parentForm;

        #endregion

        #region Events

        public event EventHandler<PropertyChangedEventArgs> DeIdentificationProcess_PropertyChanged;
        public event EventHandler<CancelEventArgs> ParentForm_Closing;
        public event EventHandler<EventArgs> BrowseDeIdSettings_Clicked;
        public event EventHandler<EventArgs> EditDeIdSettings_Clicked;
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Constructors

        public DeIdentificationProcessControl(DeIdentificationProcessControlPresenter presenter)
        {
            _presenter = presenter;

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 2 };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            _txtDeIdSettings = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
            _btnBrowse = new Button { Text = "...", AutoSize = true };
            _btnEdit = new Button { Text = "Edit", AutoSize = true };
            // OK starts disabled; from then on RefreshDisplay enables it only when the model
            // reports OkEnabled.
            _btnOk = new Button { Text = "OK", AutoSize = true, Enabled = false };
            _btnCancel = new Button { Text = "Cancel", AutoSize = true };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            // With right-to-left flow the first control added sits at the right edge, so Cancel
            // ends up to the right of OK.
            buttons.Controls.AddRange(new Control[] { _btnCancel, _btnOk });
            layout.Controls.Add(_txtDeIdSettings, 0, 0);
            layout.Controls.Add(_btnBrowse, 1, 0);
            layout.Controls.Add(_btnEdit, 2, 0);
            layout.Controls.Add(buttons, 0, 1);
            // The button row spans all three columns, so it lines up on the right under the text
            // box and both buttons.
            layout.SetColumnSpan(buttons, 3);
            Controls.Add(layout);

            _btnBrowse.Click += (sender, e) => BrowseDeIdSettings_Clicked?.Invoke(this, EventArgs.Empty);
            _btnEdit.Click += (sender, e) => EditDeIdSettings_Clicked?.Invoke(this, EventArgs.Empty);
            _btnOk.Click += (sender, e) => Ok_Clicked?.Invoke(this, EventArgs.Empty);
            _btnCancel.Click += (sender, e) => Cancel_Clicked?.Invoke(this, EventArgs.Empty);
            ParentChanged += DeIdentificationProcessControl_ParentChanged;

            // Called last, so every control exists and every click is already wired to its event
            // before the presenter gets the view.
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public DeIdentificationProcessModel DeIdentificationProcess
        {
            get { return _deIdentificationProcess; }
            set
            {
                // Detaches from the old model before taking the new one, so a replaced model no
                // longer drives this control; null simply clears the display.
                if (_deIdentificationProcess != null)
                {
                    _deIdentificationProcess.PropertyChanged -= DeIdentificationProcess_ModelPropertyChanged;
                }
                _deIdentificationProcess = value;
                if (_deIdentificationProcess != null)
                {
                    _deIdentificationProcess.PropertyChanged += DeIdentificationProcess_ModelPropertyChanged;
                }
                // Redraws at once, because the new model raises no change event for the values it
                // already holds.
                RefreshDisplay();
            }
        }

        #endregion

        #region Methods

        public void CloseDeIdentificationProcess()
        {
            // Does nothing when TopForm is null.
            if (TopForm != null)
            {
                TopForm.Close();
            }
        }

        /// <summary>
        /// Derives all state from the model: the text box shows DeIdentificationSettingsName, OK
        /// follows OkEnabled, and browse and edit are disabled while IsProcessing is true. With no
        /// model the text is empty, OK is disabled and browse and edit stay enabled.
        /// </summary>
        private void RefreshDisplay()
        {
            _txtDeIdSettings.Text = _deIdentificationProcess != null ? _deIdentificationProcess.DeIdentificationSettingsName : string.Empty;
            _btnOk.Enabled = _deIdentificationProcess != null && _deIdentificationProcess.OkEnabled;
            bool idle = _deIdentificationProcess == null || !_deIdentificationProcess.IsProcessing;
            _btnBrowse.Enabled = idle;
            _btnEdit.Enabled = idle;
        }

        private void DeIdentificationProcess_ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Updates the display first, then re-raises the original arguments, so listeners get
            // the changed property name and find the control already current.
            RefreshDisplay();
            DeIdentificationProcess_PropertyChanged?.Invoke(this, e);
        }

        private void DeIdentificationProcessControl_ParentChanged(object sender, EventArgs e)
        {
            // Runs on every parent change and moves the FormClosing subscription from the previous
            // form to the current TopForm, so at most one form is hooked.
            if (_parentForm != null)
            {
                _parentForm.FormClosing -= ParentForm_FormClosing;
            }
            _parentForm = TopForm;
            if (_parentForm != null)
            {
                _parentForm.FormClosing += ParentForm_FormClosing;
            }
        }

        private void ParentForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Passes the FormClosingEventArgs itself, which is a CancelEventArgs, so a handler
            // that sets Cancel keeps the form open.
            ParentForm_Closing?.Invoke(this, e);
        }

        #endregion
    }
}
