/*
 * Dialog body that asks which system to simulate and turns the choice into a DestinationType.
 * Three radio buttons set the answer. The duplicate-messages check box is enabled only while the
 * Both option is checked and is read only in that case. The constructor builds the controls and
 * hands the view to a DestinationSelectorPresenter, which is released again in Dispose. The Next
 * button's click is passed on through OK_Clicked.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI
{
    public class DestinationSelectorControl : GenericDialogControl, IDestinationSelectorControlView, IBaseView
    {
        #region Constructors

        /// <summary>
        /// Controls are built and the title text is loaded from resources before registration, so
        /// the presenter receives a fully constructed view.
        /// </summary>
        public DestinationSelectorControl(DestinationSelectorPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            this.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblCreateScenarioUsingMessageMakerWindowText");
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Private Members

        private DestinationSelectorPresenter _presenter;

        #endregion

        #region Event Handlers
        
        /// <summary>
        /// Every radio change re-evaluates whether the check box may be used.
        /// </summary>
        private void rbSending_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void rbReceiving_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void rbBoth_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The button, not this control, is passed on as the sender.
            OnOK_Clicked(sender, e);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancel_Clicked(sender, e);
        }

        #endregion

        #region Public Properties

        public DestinationType Destination
        {
            get
            {
                // Returns None when no option is checked. Both with the check box ticked gives
                // DuplicatedToBothSystems, and Both unticked gives Both; the check box is ignored
                // for Sending and Receiving even when ticked.
                var destination = DestinationType.None;
                if (rbSending.Checked) { destination = DestinationType.Sending; }
                else if (rbReceiving.Checked) { destination = DestinationType.Receiving; }
                else if (rbBoth.Checked)
                { destination = cbDuplicateMesssage.Checked ? DestinationType.DuplicatedToBothSystems : DestinationType.Both; }
                return destination;
            }
        }
        #endregion

        #region Event

        /// <summary>
        /// Occurs when OK is clicked.
        /// </summary>
        public event EventHandler<EventArgs> OK_Clicked;

        /// <summary>
        /// Logic to lets other object know the OK button is clicked.
        /// </summary>
        /// <param name="sender">Control reporting the event.</param>
        /// <param name="e">Event args.</param>
        protected void OnOK_Clicked(object sender, EventArgs e)
        {
            if (OK_Clicked != null)
            {
                OK_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Occurs when cancel is clicked.
        /// </summary>
        public event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Logic to lets other object know the Cancel button is clicked.
        /// </summary>
        /// <param name="sender">Control reporting the event.</param>
        /// <param name="e">Event args.</param>
        protected void OnCancel_Clicked(object sender, EventArgs e)
        {
            if (Cancel_Clicked != null)
            {
                Cancel_Clicked(sender, e);
            }
        }
        #endregion

        #region Utility Methods

        private void UpdateControls()
        {
            // A disabled check box keeps its tick, which has no effect because Destination reads
            // it only under Both.
            cbDuplicateMesssage.Enabled = rbBoth.Checked;
        }

        #endregion

        #region Logic in Charge of the Presenter-View relationship

        #region IBaseView Members

        /// <summary>
        /// Explicit interface implementation that routes IBaseView.Show to the control's own Show.
        /// </summary>
        void IBaseView.Show()
        {
            Show();
        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            // The presenter is unregistered and the designer components are disposed only on
            // explicit disposal; any exception during teardown, including one from the base class,
            // is swallowed.
            try
            {
                if( disposing )
                {
                    if (_presenter != null)
                    { 
                        _presenter.UnregisterView(); 
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }
            catch { }
        }

        #endregion

        #region Component Designer managed code

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.lblDescription = new System.Windows.Forms.Label();
            this.flpMain = new System.Windows.Forms.FlowLayoutPanel();
            this.rbSending = new Almevan.Shared.UI.CxRadioButton();
            this.rbReceiving = new Almevan.Shared.UI.CxRadioButton();
            this.rbBoth = new Almevan.Shared.UI.CxRadioButton();
            this.cbDuplicateMesssage = new Almevan.Shared.UI.CxCheckBox();
            this.btnOK = new Almevan.Shared.UI.Button();
            this.flpBottomButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.flpMain.SuspendLayout();
            this.flpBottomButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.AccessibleName = "lblDescription";
            this.lblDescription.AutoSize = true;
            this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.ForeColor = System.Drawing.Color.Black;
            this.lblDescription.Location = new System.Drawing.Point(11, 23);
            this.lblDescription.Margin = new System.Windows.Forms.Padding(3);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(222, 13);
            this.lblDescription.TabIndex = 0;
            this.lblDescription.Text = "What system do you wish to simulate?";
            // 
            // flpMain
            // 
            this.flpMain.AutoSize = true;
            this.flpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpMain.Controls.Add(this.lblDescription);
            this.flpMain.Controls.Add(this.rbSending);
            this.flpMain.Controls.Add(this.rbReceiving);
            this.flpMain.Controls.Add(this.rbBoth);
            this.flpMain.Controls.Add(this.cbDuplicateMesssage);
            this.flpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpMain.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpMain.Location = new System.Drawing.Point(0, 0);
            this.flpMain.Name = "flpMain";
            this.flpMain.Padding = new System.Windows.Forms.Padding(8, 20, 8, 8);
            this.flpMain.Size = new System.Drawing.Size(244, 139);
            this.flpMain.TabIndex = 9;
            this.flpMain.WrapContents = false;
            // 
            // rbSending
            // 
            this.rbSending.AutoSize = true;
            this.rbSending.Location = new System.Drawing.Point(16, 42);
            this.rbSending.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.rbSending.Name = "rbSending";
            this.rbSending.Size = new System.Drawing.Size(64, 17);
            this.rbSending.TabIndex = 12;
            this.rbSending.TabStop = true;
            this.rbSending.Text = "Sending";
            this.rbSending.UseVisualStyleBackColor = true;
            this.rbSending.CheckedChanged += new System.EventHandler(this.rbSending_CheckedChanged);
            // 
            // rbReceiving
            // 
            this.rbReceiving.AutoSize = true;
            this.rbReceiving.Location = new System.Drawing.Point(16, 65);
            this.rbReceiving.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.rbReceiving.Name = "rbReceiving";
            this.rbReceiving.Size = new System.Drawing.Size(73, 17);
            this.rbReceiving.TabIndex = 13;
            this.rbReceiving.TabStop = true;
            this.rbReceiving.Text = "Receiving";
            this.rbReceiving.UseVisualStyleBackColor = true;
            this.rbReceiving.CheckedChanged += new System.EventHandler(this.rbReceiving_CheckedChanged);
            // 
            // rbBoth
            // 
            this.rbBoth.AutoSize = true;
            this.rbBoth.Location = new System.Drawing.Point(16, 88);
            this.rbBoth.Margin = new System.Windows.Forms.Padding(8, 3, 3, 3);
            this.rbBoth.Name = "rbBoth";
            this.rbBoth.Size = new System.Drawing.Size(47, 17);
            this.rbBoth.TabIndex = 14;
            this.rbBoth.TabStop = true;
            this.rbBoth.Text = "Both";
            this.rbBoth.UseVisualStyleBackColor = true;
            this.rbBoth.CheckedChanged += new System.EventHandler(this.rbBoth_CheckedChanged);
            // 
            // cbDuplicateMesssage
            // 
            this.cbDuplicateMesssage.AutoSize = true;
            this.cbDuplicateMesssage.Location = new System.Drawing.Point(36, 111);
            this.cbDuplicateMesssage.Margin = new System.Windows.Forms.Padding(28, 3, 3, 3);
            this.cbDuplicateMesssage.Name = "cbDuplicateMesssage";
            this.cbDuplicateMesssage.Size = new System.Drawing.Size(197, 17);
            this.cbDuplicateMesssage.TabIndex = 15;
            this.cbDuplicateMesssage.Text = "Duplicate messages to both systems";
            this.cbDuplicateMesssage.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ButtonStyle = Almevan.Shared.UI.ButtonStyle.Highlight;
            this.btnOK.Location = new System.Drawing.Point(158, 11);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Next";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // flpBottomButtons
            // 
            this.flpBottomButtons.AutoSize = true;
            this.flpBottomButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpBottomButtons.Controls.Add(this.btnOK);
            this.flpBottomButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpBottomButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpBottomButtons.Location = new System.Drawing.Point(0, 139);
            this.flpBottomButtons.Name = "flpBottomButtons";
            this.flpBottomButtons.Padding = new System.Windows.Forms.Padding(8, 8, 0, 8);
            this.flpBottomButtons.Size = new System.Drawing.Size(244, 45);
            this.flpBottomButtons.TabIndex = 10;
            // 
            // DestinationSelectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flpMain);
            this.Controls.Add(this.flpBottomButtons);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DestinationSelectorControl";
            this.Size = new System.Drawing.Size(244, 184);
            this.flpMain.ResumeLayout(false);
            this.flpMain.PerformLayout();
            this.flpBottomButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.FlowLayoutPanel flpMain;
        private Almevan.Shared.UI.CxRadioButton rbSending;
        private Almevan.Shared.UI.CxRadioButton rbReceiving;
        private Almevan.Shared.UI.CxRadioButton rbBoth;
        private Almevan.Shared.UI.Button btnOK;
        private System.Windows.Forms.FlowLayoutPanel flpBottomButtons;
        private Almevan.Shared.UI.CxCheckBox cbDuplicateMesssage;
        #endregion
    }
}
