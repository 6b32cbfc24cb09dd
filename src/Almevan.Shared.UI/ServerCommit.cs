/*
 * Shows one server-commit entry in a Windows Forms dialog where the user picks a major, minor or
 * no-version commit, adds a comment, and applies, applies to all, goes next or cancels. The form
 * is a passive view: each control handler only re-raises a public event, and the presenter passed
 * to the constructor is given the view once the form first goes idle after loading. Callers show,
 * hide, enable and colour controls through setter-only properties. Assigning
 * CurrentServerCommitModel rebinds the controls to that model, while the disable-versioning box
 * binds to the presenter itself. Dispose undoes the handlers and bindings and unregisters the
 * view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.UI
{
    public partial class ServerCommit : BaseForm, IServerCommitView, IBaseView
    {
        /// <summary>
        /// Kept for the whole life of the form: it receives RegisterView on the first idle, is the
        /// source of the AlwaysSaveWithoutVersioning binding, and is unregistered in Dispose.
        /// </summary>
        private ServerCommitPresenter _presenter;
        /// <summary>
        /// The model currently bound to the controls; its PropertyChanged is subscribed only while
        /// it is the current one.
        /// </summary>
        private ServerCommitEntryModel _currentServerCommit;

        /// <summary>
        /// Public events raised by the On... methods below when the matching control fires; the
        /// form itself does nothing else with these user actions.
        /// </summary>
        public event EventHandler<EventArgs> ApplyAll_Clicked;
        public event EventHandler<EventArgs> Apply_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> DisableVersioning_CheckedChanged;
        public event EventHandler<EventArgs> WithoutVersionning_CheckedChanged;
        public event EventHandler<EventArgs> Next_Clicked;
        public event EventHandler<EventArgs> AddComment_EnabledChanged;
        public event EventHandler<EventArgs> AddComment_Enter;
        public event EventHandler<EventArgs> AddComment_Leave;

        #region Constructor

        /// <summary>
        /// Only stores the presenter; the view is not registered with it until the form has loaded
        /// and the message loop goes idle.
        /// </summary>
        public ServerCommit(ServerCommitPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        #endregion Constructor

        #region Methode

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration waits for the first idle moment after load, so it runs once the form's
            // load processing has finished.
            Application.Idle += View_Load;
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Application.Idle fires every time the message queue empties, so the handler removes
            // itself first; without this the view would be registered again on every idle.
            Application.Idle -= View_Load;
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);

        }

        #endregion Methode

        #region Event

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            OnApply_Clicked(sender, e);
        }

        private void btnApplyAll_Click(object sender, EventArgs e)
        {
            OnApplyAll_Clicked(sender, e);
        }

        private void chkDisableVersioning_CheckedChanged(object sender, EventArgs e)
        {
            OnDisableVersioning_CheckedChanged(sender, e);
        }

        private void rdbWithoutVersionning_CheckedChanged(object sender, EventArgs e)
        {
            OnWithoutVersionning_CheckedChanged(sender, e);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            OnNext_Clicked(sender, e);
        }

        private void txtAddComment_EnabledChanged(object sender, EventArgs e)
        {
            OnAddComment_EnabledChanged(sender, e);
        }

        /// <summary>
        /// Clicking the label moves focus into the comment box, which then raises its Enter handler
        /// and so AddComment_Enter.
        /// </summary>
        private void lblAddComment_Click(object sender, EventArgs e)
        {
            this.txtAddComment.Focus();
        }

        private void txtAddComment_Enter(object sender, EventArgs e)
        {
            OnAddComment_Enter(sender, e);
        }

        private void txtAddComment_Leave(object sender, EventArgs e)
        {
            OnAddComment_Leave(sender, e);
        }

        /// <summary>
        /// Runs for every PropertyChanged of the bound model, whichever property changed.
        /// </summary>
        private void CurrentServerCommit_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mono's bindings follow no PropertyChanged of their object: each version choice, in its own panel, is read again.
            BaseControl.ReadBindings(rdbMajorVersion, rdbMinorVersion, rdbWithoutVersionning);
        }

        #endregion Event

        #region IMethodeView
        public ServerCommitEntryModel CurrentServerCommitModel
        {
            get { return _currentServerCommit; }
            // Order matters here. The old model is detached before the field changes, so it can no
            // longer trigger a re-read of the radio bindings. ResetAllBindings reads the new value
            // back through this property, so it must come after the assignment. Setting null
            // clears every binding and leaves no subscription.
            set
            {
                if (_currentServerCommit != null)
                {
                    _currentServerCommit.PropertyChanged -= CurrentServerCommit_PropertyChanged;
                }
                _currentServerCommit = value;
                ResetAllBindings();
                if (_currentServerCommit != null)
                {
                    _currentServerCommit.PropertyChanged += CurrentServerCommit_PropertyChanged;
                }
            }
        }

        public string WindowTitle
        {
            set { this.Text = value; }
        }

        public bool ShowApply
        {
            set
            {
                this.btnApply.Visible = value;
                // Only a true value sets AcceptButton; false hides the button but leaves
                // AcceptButton as it was. If ShowApply and ShowApplyAll are both set true,
                // whichever is set last becomes the button that Enter presses.
                if (value)
                    this.AcceptButton = btnApply;
            }
        }

        public bool ShowApplyAll
        {
            set
            {
                this.btnApplyAll.Visible = value;
                if (value)
                    this.AcceptButton = btnApplyAll;
            }
        }

        public bool ShowNext
        {
            set
            {
                this.btnNext.Visible = value;
            }
        }

        /// <summary>
        /// Only the label's visibility changes; the comment text box is left as it is.
        /// </summary>
        public bool ShowAddComment
        {
            set
            {
                this.lblAddComment.Visible = value;
            }
        }

        public bool EnabledComment
        {
            set
            {
                // When the value actually changes, the text box raises EnabledChanged, which is
                // re-raised as AddComment_EnabledChanged.
                txtAddComment.Enabled = value;
            }
        }

        public bool EnabledNext
        {
            set
            {
                btnNext.Enabled = value;
            }

        }

        public bool EnabledMinor
        {
            set
            {
                this.rdbMinorVersion.Enabled = value;
            }
        }

        public bool EnabledMajor
        {
            set
            {
                this.rdbMajorVersion.Enabled = value;
            }
        }

        /// <summary>
        /// When the value actually changes, the radio button raises CheckedChanged, so
        /// WithoutVersionning_CheckedChanged is raised. Its OnPropertyChanged binding also writes
        /// the choice to the model's no-version property.
        /// </summary>
        public bool SelectWithoutVersionning
        {
            get { return this.rdbWithoutVersionning.Checked; }
            set { this.rdbWithoutVersionning.Checked = value; }
        }

        public string FileNameToolTip
        {
            set { this.toolTipManager.SetToolTip(this.lblFileName, value); }
        }

        public string CheckBoxToolTip
        {
            set { this.toolTipManager.SetToolTip(this.chkDisableVersioning, value); }
        }

        public Color CommentTextColor
        {
            set { this.txtAddComment.ForeColor = value; }
        }

        public Color MinorTextColor
        {
            set { this.lblMinorVersion.ForeColor = value; }
        }

        public Color MajorTextColor
        {
            set { this.lblMajorVersion.ForeColor = value; }
        }

        /// <summary>
        /// When the form was shown modeless through IBaseView.Show, Close also disposes it, which
        /// unregisters the view from the presenter.
        /// </summary>
        public void CloseServerCommit()
        {
            this.Close();
        }
        #endregion IMethodeView

        #region View events
        /// <summary>
        /// Each On... method raises its event only when it has subscribers, and passes the original
        /// control on as sender.
        /// </summary>
        private void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
                Cancel_Clicked(sender, e);
        }

        private void OnApply_Clicked(object sender, EventArgs e)
        {
            if (Apply_Clicked != null)
                Apply_Clicked(sender, e);
        }

        private void OnApplyAll_Clicked(object sender, EventArgs e)
        {
            if (ApplyAll_Clicked != null)
                ApplyAll_Clicked(sender, e);
        }

        private void OnDisableVersioning_CheckedChanged(object sender, EventArgs e)
        {
            if (DisableVersioning_CheckedChanged != null)
                DisableVersioning_CheckedChanged(sender, e);
        }

        private void OnWithoutVersionning_CheckedChanged(object sender, EventArgs e)
        {
            if (WithoutVersionning_CheckedChanged != null)
                WithoutVersionning_CheckedChanged(sender, e);
        }

        private void OnNext_Clicked(object sender, EventArgs e)
        {
            if(Next_Clicked != null)
                Next_Clicked(sender, e);
        }

        private void OnAddComment_EnabledChanged(object sender, EventArgs e)
        {
            if (AddComment_EnabledChanged != null)
                AddComment_EnabledChanged(sender, e);
        }

        private void OnAddComment_Enter(object sender, EventArgs e)
        {
            if (AddComment_Enter != null)
                AddComment_Enter(sender, e);
        }

        private void OnAddComment_Leave(object sender, EventArgs e)
        {
            if (AddComment_Leave != null)
                AddComment_Leave(sender, e);
        }

        /// <summary>
        /// Must cover every control that ResetAllBindings binds. WinForms throws when a second
        /// binding is added for the same control property, so a control left out here would fail on
        /// the next model assignment.
        /// </summary>
        private void ClearAllBinding()
        {
            this.lblFileName.DataBindings.Clear();
            this.lblVersionNumber.DataBindings.Clear();
            this.rdbMajorVersion.DataBindings.Clear();
            this.rdbMinorVersion.DataBindings.Clear();
            this.rdbWithoutVersionning.DataBindings.Clear();
            this.lblMajorVersion.DataBindings.Clear();
            this.lblMinorVersion.DataBindings.Clear();
            this.txtAddComment.DataBindings.Clear();
            this.chkDisableVersioning.DataBindings.Clear();
        }

        /// <summary>
        /// Rebuilds all bindings for the current model. When the model is null the controls stay
        /// unbound and the file icon keeps its last image. The icon is set only here, so it does
        /// not follow later changes to the model's Type or IsShortcut.
        /// </summary>
        private void ResetAllBindings()
        {
            ClearAllBinding();

            if (CurrentServerCommitModel != null)
            {
                //suspend checkedChanged event on databinding
                this.chkDisableVersioning.CheckedChanged -= chkDisableVersioning_CheckedChanged;

                // Labels use DataSourceUpdateMode.Never because they only display model values and
                // never write back.
                lblFileName.DataBindings.Add("Text", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_REDUCED_NAME, false, DataSourceUpdateMode.Never);
                lblVersionNumber.DataBindings.Add("Text", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_VERSION, false, DataSourceUpdateMode.Never);
                // The radio buttons write back on every Checked change, so the model holds the
                // version choice at once. Each choice is bound to its own model property.
                rdbMajorVersion.DataBindings.Add("Checked", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_COMMIT_VERSION_TYPE_MAJOR_SELECETD, false, DataSourceUpdateMode.OnPropertyChanged);
                rdbMinorVersion.DataBindings.Add("Checked", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_COMMIT_VERSION_TYPE_MINOR_SELECETD, false, DataSourceUpdateMode.OnPropertyChanged);
                rdbWithoutVersionning.DataBindings.Add("Checked", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_COMMIT_VERSION_TYPE_NONE_SELECETD, false, DataSourceUpdateMode.OnPropertyChanged);
                rdbWithoutVersionning.DataBindings.Add("Visible", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_NONE_ENABLED, false, DataSourceUpdateMode.OnPropertyChanged);
                lblMajorVersion.DataBindings.Add("Text", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_MAJOR_VERSION, false, DataSourceUpdateMode.Never);
                lblMinorVersion.DataBindings.Add("Text", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_MINOR_VERSION, false, DataSourceUpdateMode.Never);
                // The comment reaches the model only when the text box validates, usually as focus
                // leaves it, not on each keystroke.
                txtAddComment.DataBindings.Add("Text", CurrentServerCommitModel, ServerCommitEntryModel.PROPERTY_COMMENT, false, DataSourceUpdateMode.OnValidation);
                // Bound to the presenter rather than the model, so this choice stays when another
                // entry is assigned.
                chkDisableVersioning.DataBindings.Add("Checked", _presenter, "AlwaysSaveWithoutVersioning", false, DataSourceUpdateMode.OnPropertyChanged);

                //resume checkedChanged event
                this.chkDisableVersioning.CheckedChanged += chkDisableVersioning_CheckedChanged;

                //Here we don't make a data binding bacause we need a special logic to show short cut
                pbFileType.Image = DocumentPackageTypeUtil.GetIcon16(CurrentServerCommitModel.Type, CurrentServerCommitModel.IsShortcut);
            }
        }
        #endregion View Events

        #region Designer

        /// <summary>
        /// Detaches every control handler, then clears the bindings, which drops the references to
        /// the model and presenter. It then unregisters the view before disposing components and
        /// the base form. An exception in any step is swallowed, and the steps after it inside the
        /// try are skipped.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    btnCancel.Click -= btnCancel_Click;
                    btnApply.Click -= btnApply_Click;
                    btnApplyAll.Click -= btnApplyAll_Click;
                    chkDisableVersioning.CheckedChanged -= chkDisableVersioning_CheckedChanged;
                    rdbWithoutVersionning.CheckedChanged -= rdbWithoutVersionning_CheckedChanged;
                    btnNext.Click -= btnNext_Click;
                    lblAddComment.Click -= lblAddComment_Click;
                    txtAddComment.Enter -= txtAddComment_Enter;
                    txtAddComment.Leave -= txtAddComment_Leave;
                    txtAddComment.EnabledChanged -= txtAddComment_EnabledChanged;
                    ClearAllBinding();

                    if (_presenter != null)
                        _presenter.UnregisterView();

                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Explicit IBaseView implementation that shows the form modeless through Form.Show.
        /// </summary>
        void IBaseView.Show()
        {
            base.Show();
        }
        #endregion
    }
}
