/*
 * Options dialog form that binds three check boxes to a ConfigModel and turns button and link
 * clicks into events for its OptionPresenter. The form hands itself to the presenter on the first
 * idle after loading. Assigning Config rebuilds the check-box bindings. OK, Cancel and the reset
 * link raise Ok_Clicked, Cancel_Clicked and ResetHiddenTips_Clicked, and CloseOption closes the
 * form. Dispose undoes the bindings, the handlers and the presenter registration.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Almevan.Reader.Presentation;
using Almevan.Reader.Resources;
using Almevan.Shared.UI;

namespace Almevan.Reader
{
    /// <summary>
    /// The Reader's options dialog: check for updates, tips (with the reset of hidden tips) and "did you know".
    /// </summary>
    public class Option : BaseForm, IOptionView
    {
        /// <summary>
        /// Ok_Clicked and Cancel_Clicked pass on the clicked button as sender.
        /// ResetHiddenTips_Clicked is raised with the form as sender and empty arguments.
        /// </summary>
        public event EventHandler<EventArgs> Ok_Clicked;
        public event EventHandler<EventArgs> Cancel_Clicked;
        public event EventHandler<EventArgs> ResetHiddenTips_Clicked;

        private OptionPresenter _presenter;
        private ConfigModel _config;

        /// <summary>
        /// The presenter is only stored here. It gets the view once the form has loaded and the
        /// message loop goes idle.
        /// </summary>
        public Option(OptionPresenter presenter)
            : base()
        {
            _presenter = presenter;

            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Registration waits for the first Application.Idle after load, so the presenter works
            // with a form that is fully created and shown.
            Application.Idle += (View_Load);
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Unsubscribing first means registration happens once, even though Idle fires again
            // and again.
            Application.Idle -= (View_Load);
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #region Events Handler

        private void btnOk_Click(object sender, EventArgs e)
        {
            OnOk_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Properties

        public ConfigModel Config
        {
            get { return _config; }
            // Each assignment drops the old bindings and binds the check boxes to the new model.
            // Assigning null leaves them unbound.
            set
            {
                _config = value;
                ResetAllBinding();
            }
        }

        #endregion

        #region Custom Methods

        public void CloseOption()
        {
            Close();
        }

        #region Events Triggering

        protected void OnOk_Clicked(object sender, EventArgs e)
        {
            if (Ok_Clicked != null)
            {
                Ok_Clicked(sender, e);
            }
        }

        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }

        protected void OnResetHiddenTips_Clicked(object sender, EventArgs e)
        {
            if (ResetHiddenTips_Clicked != null)
            {
                ResetHiddenTips_Clicked(sender, e);
            }
        }

        private void btnResetHiddentips_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnResetHiddenTips_Clicked(this, EventArgs.Empty);
        }

        #endregion Custom Events Triggering

        #region Bindings methods

        private void ClearAllBinding()
        {
            chkCheckForUpdate.DataBindings.Clear();
            chkShowTips.DataBindings.Clear();
            chkShowDidYouKnow.DataBindings.Clear();
        }

        /// <summary>
        /// The bindings use OnPropertyChanged, so ticking a box writes to the model at once rather
        /// than when focus leaves. The bound property names come from ConfigModel constants.
        /// </summary>
        private void ResetAllBinding()
        {
            ClearAllBinding();
            if (Config != null)
            {
                chkCheckForUpdate.DataBindings.Add("Checked", Config, ConfigModel.PROPERTY_CHECK_FOR_UPDATE, false, DataSourceUpdateMode.OnPropertyChanged);
                chkShowTips.DataBindings.Add("Checked", Config, ConfigModel.PROPERTY_SHOW_TIPS, false, DataSourceUpdateMode.OnPropertyChanged);
                chkShowDidYouKnow.DataBindings.Add("Checked", Config, ConfigModel.PROPERTY_SHOW_DID_YOU_KNOW, false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #endregion

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Errors during cleanup are swallowed, so the designer container and the base form
                // are still disposed.
                try
                {
                    ClearAllBinding();

                    btnOk.Click -= btnOk_Click;
                    btnCancel.Click -= btnCancel_Click;
                    btnResetHiddentips.LinkClicked -= btnResetHiddentips_LinkClicked;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch { }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds one Preferences tab with the three check boxes in a top-down flow panel and the
        /// reset link beside the tips box. OK and Cancel are anchored to the bottom right.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new Almevan.Shared.UI.Button();
            this.btnCancel = new Almevan.Shared.UI.Button();
            this.tabControlOption = new Almevan.Shared.UI.TabControl();
            this.tabPagePreferences = new Almevan.Shared.UI.TabPage();
            this.flpPreferences = new System.Windows.Forms.FlowLayoutPanel();
            this.chkCheckForUpdate = new System.Windows.Forms.CheckBox();
            this.panShowTips = new System.Windows.Forms.Panel();
            this.chkShowTips = new System.Windows.Forms.CheckBox();
            this.btnResetHiddentips = new Almevan.Shared.UI.LinkLabel();
            this.chkShowDidYouKnow = new System.Windows.Forms.CheckBox();
            this.tabControlOption.SuspendLayout();
            this.tabPagePreferences.SuspendLayout();
            this.flpPreferences.SuspendLayout();
            this.panShowTips.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AccessibleName = "btnOk";
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOk.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Primary;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnOk.ForeColor = System.Drawing.Color.White;
            this.btnOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnOk.Location = new System.Drawing.Point(499, 342);
            this.btnOk.Margin = new System.Windows.Forms.Padding(0);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(74, 24);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleName = "btnCancel";
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(105)))), ((int)(((byte)(98)))));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(422, 342);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControlOption
            // 
            this.tabControlOption.AccessibleName = "tabControlOption";
            this.tabControlOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlOption.Controls.Add(this.tabPagePreferences);
            this.tabControlOption.Location = new System.Drawing.Point(6, 2);
            this.tabControlOption.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlOption.Name = "tabControlOption";
            this.tabControlOption.SelectedIndex = 0;
            this.tabControlOption.SelectedTab = this.tabPagePreferences;
            this.tabControlOption.Size = new System.Drawing.Size(571, 328);
            this.tabControlOption.TabIndex = 6;
            this.tabControlOption.Text = "tabControl1";
            // 
            // tabPagePreferences
            // 
            this.tabPagePreferences.AccessibleName = "tabPagePreferences";
            this.tabPagePreferences.BackColor = System.Drawing.Color.White;
            this.tabPagePreferences.Controls.Add(this.flpPreferences);
            this.tabPagePreferences.Displayed = true;
            this.tabPagePreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPagePreferences.ImageIndex = -1;
            this.tabPagePreferences.IsHighlighted = false;
            this.tabPagePreferences.Location = new System.Drawing.Point(4, 30);
            this.tabPagePreferences.Name = "tabPagePreferences";
            this.tabPagePreferences.Size = new System.Drawing.Size(563, 293);
            this.tabPagePreferences.TabIndex = 0;
            this.tabPagePreferences.Text = "Preferences";
            // 
            // flpPreferences
            // 
            this.flpPreferences.AccessibleName = "flpPreferences";
            this.flpPreferences.Controls.Add(this.chkCheckForUpdate);
            this.flpPreferences.Controls.Add(this.panShowTips);
            this.flpPreferences.Controls.Add(this.chkShowDidYouKnow);
            this.flpPreferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpPreferences.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpPreferences.Location = new System.Drawing.Point(0, 0);
            this.flpPreferences.Name = "flpPreferences";
            this.flpPreferences.Padding = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this.flpPreferences.Size = new System.Drawing.Size(563, 293);
            this.flpPreferences.TabIndex = 2;
            // 
            // chkCheckForUpdate
            // 
            this.chkCheckForUpdate.AccessibleName = "chkCheckForUpdate";
            this.chkCheckForUpdate.AutoSize = true;
            this.chkCheckForUpdate.Location = new System.Drawing.Point(7, 7);
            this.chkCheckForUpdate.Name = "chkCheckForUpdate";
            this.chkCheckForUpdate.Size = new System.Drawing.Size(175, 17);
            this.chkCheckForUpdate.TabIndex = 0;
            this.chkCheckForUpdate.Text = "Check for updates upon startup";
            this.chkCheckForUpdate.UseVisualStyleBackColor = true;
            // 
            // panShowTips
            // 
            this.panShowTips.AccessibleName = "panShowTips";
            this.panShowTips.AutoSize = true;
            this.panShowTips.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panShowTips.Controls.Add(this.chkShowTips);
            this.panShowTips.Controls.Add(this.btnResetHiddentips);
            this.panShowTips.Location = new System.Drawing.Point(7, 30);
            this.panShowTips.Name = "panShowTips";
            this.panShowTips.Size = new System.Drawing.Size(169, 18);
            this.panShowTips.TabIndex = 27;
            // 
            // chkShowTips
            // 
            this.chkShowTips.AccessibleName = "chkShowTips";
            this.chkShowTips.AutoSize = true;
            this.chkShowTips.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkShowTips.Location = new System.Drawing.Point(0, 0);
            this.chkShowTips.Margin = new System.Windows.Forms.Padding(0);
            this.chkShowTips.Name = "chkShowTips";
            this.chkShowTips.Size = new System.Drawing.Size(72, 17);
            this.chkShowTips.TabIndex = 2;
            this.chkShowTips.Text = "Show tips";
            this.chkShowTips.UseVisualStyleBackColor = true;
            // 
            // btnResetHiddentips
            // 
            this.btnResetHiddentips.AccessibleName = "btnResetHiddentips";
            this.btnResetHiddentips.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnResetHiddentips.AutoSize = true;
            this.btnResetHiddentips.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnResetHiddentips.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnResetHiddentips.LinkArea = new System.Windows.Forms.LinkArea(1, 5);
            this.btnResetHiddentips.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.btnResetHiddentips.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnResetHiddentips.Location = new System.Drawing.Point(70, 1);
            this.btnResetHiddentips.Margin = new System.Windows.Forms.Padding(0);
            this.btnResetHiddentips.Name = "btnResetHiddentips";
            this.btnResetHiddentips.Size = new System.Drawing.Size(99, 17);
            this.btnResetHiddentips.TabIndex = 22;
            this.btnResetHiddentips.TabStop = true;
            this.btnResetHiddentips.Text = "(Reset hidden tips)";
            this.btnResetHiddentips.UseCompatibleTextRendering = true;
            this.btnResetHiddentips.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnResetHiddentips.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnResetHiddentips_LinkClicked);
            // 
            // chkShowDidYouKnow
            // 
            this.chkShowDidYouKnow.AccessibleName = "chkShowDidYouKnow";
            this.chkShowDidYouKnow.AutoSize = true;
            this.chkShowDidYouKnow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkShowDidYouKnow.Location = new System.Drawing.Point(7, 54);
            this.chkShowDidYouKnow.Name = "chkShowDidYouKnow";
            this.chkShowDidYouKnow.Size = new System.Drawing.Size(109, 17);
            this.chkShowDidYouKnow.TabIndex = 25;
            this.chkShowDidYouKnow.Text = "Show tips && tricks";
            this.chkShowDidYouKnow.UseVisualStyleBackColor = true;
            // 
            // Option
            // 
            this.AccessibleName = "Option";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(582, 375);
            this.Controls.Add(this.tabControlOption);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Option";
            this.Text = "Options";
            this.tabControlOption.ResumeLayout(false);
            this.tabPagePreferences.ResumeLayout(false);
            this.flpPreferences.ResumeLayout(false);
            this.flpPreferences.PerformLayout();
            this.panShowTips.ResumeLayout(false);
            this.panShowTips.PerformLayout();
            this.ResumeLayout(false);
        }

        private Almevan.Shared.UI.Button btnOk;
        private Almevan.Shared.UI.Button btnCancel;
        private Almevan.Shared.UI.TabControl tabControlOption;
        private Almevan.Shared.UI.TabPage tabPagePreferences;
        private System.Windows.Forms.CheckBox chkCheckForUpdate;
        private System.Windows.Forms.FlowLayoutPanel flpPreferences;
        private System.Windows.Forms.CheckBox chkShowDidYouKnow;
        private System.Windows.Forms.Panel panShowTips;
        private System.Windows.Forms.CheckBox chkShowTips;
        private Almevan.Shared.UI.LinkLabel btnResetHiddentips;

        #endregion Windows Form Designer generated code
    }
}
