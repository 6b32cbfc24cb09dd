/*
 * The top-level window: a header strip with a logo and a small server-status slot, and a main
 * panel whose single content control can be swapped. It is built around a presenter passed to its
 * constructor, registers itself with that presenter once it is first shown, and unregisters it in
 * Dispose. Every close attempt is cancelled and turned into the Quit_Clicked event. The window
 * really closes only through CloseWorkgroup, which detaches the cancelling handler first.
 * Command-line arguments forwarded from later launches arrive through ParseArguments and go out as
 * Arguments_Received.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Workgroup.Presentation;
using Almevan.Workgroup.Resources;

namespace Almevan.Workgroup
{
    public class Main : BaseForm, IMainView
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and not replaced; Dispose tolerates null here.
        /// </summary>
        private MainPresenter _presenter;
        #endregion

        #region Events
        /// <summary>
        /// Raised from View_FormClosing after the close was cancelled, so subscribers decide
        /// whether to call CloseWorkgroup.
        /// </summary>
        public event EventHandler<EventArgs> Quit_Clicked;

        public event EventHandler<ArgumentsReceivedEventArgs> Arguments_Received;
        #endregion

        #region Ctor
        public Main(MainPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }
        #endregion

        #region Overrides
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Registration waits for the first Shown, so the presenter gets a form whose controls
            // already exist.
            Shown += Main_Activated;
        }
        #endregion

        #region Event Handlers
        private void Main_Activated(object sender, EventArgs e)
        {
            // The handler detaches itself, so RegisterView runs once per subscription.
            Shown -= Main_Activated;

            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        private void View_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling every close request while this handler is attached keeps the form open
            // until CloseWorkgroup removes it.
            e.Cancel = true;
            OnQuit_Clicked(sender, e);
        }
        #endregion

        #region IMainView Members
        public void CloseWorkgroup()
        {
            // just because if OnQuited was cancelled than FormClosing still will be fired second time, so just skip this
            FormClosing -= View_FormClosing;

            // FormClosing now runs without the cancelling handler, so the form closes and
            // Application.Run in Program returns.
            Close();
        }

        public DocumentLibraryAndInterfaceViewControlPresenter ShowDocumentLibraryAndInterfaceViewControl()
        {
            // NavigationManager builds the control and presenter and calls back into
            // AddDocumentLibraryAndInterfaceViewControl.
            return NavigationManager.Instance.ShowDocumentLibraryAndInterfaceViewControl(this);
        }

        public AlmevanServerStatusControlPresenter ShowAlmevanServerStatus()
        {
            // The callback puts the status control into the header slot rather than the swappable
            // main panel.
            return Almevan.Shared.UI.NavigationManager.Instance.ShowAlmevanServerStatus(true, a => this.AddAlmevanServerStatusControl(a));
        }

        public void ShowOptions()
        {
            NavigationManager.Instance.ShowOptions(this);
        }
        #endregion

        #region IMainView Members
        internal void AddDocumentLibraryAndInterfaceViewControl(Control newControl)
        {
            // Layout is suspended so removing the old content and adding the new one cost a single
            // layout pass at ResumeLayout.
            panMain.SuspendLayout();

            // Remove previous control(s) from dock panel
            foreach (Control entry in panMain.Controls.OfType<Control>().ToList())
            {
                // The ToList snapshot is needed because disposing a child control also removes it
                // from panMain.Controls, which would change the collection during enumeration.
                entry.Dispose();
            }
            panMain.Controls.Clear();

            // Set new control to dock panel
            if (newControl != null)
            {
                newControl.Dock = DockStyle.Fill;
                panMain.Controls.Add(newControl);
            }

            panMain.ResumeLayout();
        }

        /// <summary>
        /// Add Almevan Server Status directly to main form to keep it visible all the time and getting updates constantly.
        /// </summary>
        internal void AddAlmevanServerStatusControl(AlmevanServerStatusControl newControl)
        {
            // Added without docking into the 44×36 panel anchored top-right in the header.
            panAlmevanServerStatus.Controls.Add(newControl);
        }
        #endregion

        #region Event Raisers
        protected void OnQuit_Clicked(object sender, EventArgs e)
        {
            // With no subscribers, raising does nothing.
            if (Quit_Clicked != null)
                Quit_Clicked(sender, e);
        }

        protected void OnArguments_Received(object sender, ArgumentsReceivedEventArgs e)
        {
            if (Arguments_Received != null)
                Arguments_Received(sender, e);
        }
        #endregion

        #region Event ReceiverS
        internal void ParseArguments(String[] args)
        {
            // Must run on the UI thread; Program marshals the call through Invoke.
            this.OnArguments_Received(this, new ArgumentsReceivedEventArgs { Args = args });
        }
        #endregion

        #region Resource Clean Up
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Unhooked first so a close during disposal is not cancelled; the empty catch
                    // ensures a failing UnregisterView cannot skip disposing components.
                    FormClosing -= View_FormClosing;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                { }

                #region Form Designer generated code

                if (components != null)
                {
                    components.Dispose();
                }

                #endregion
            }

            #region Form Designer generated code

            base.Dispose(disposing);

            #endregion
        }
        #endregion

        #region Init Component
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panHeader;
        private System.Windows.Forms.PictureBox pbAlmevanLogo;
        private System.Windows.Forms.Panel panMain;
        private System.Windows.Forms.Panel panAlmevanServerStatus;

        /// <summary>
        /// Designer layout: a 63-pixel header docked to the top and panMain filling the rest;
        /// FormClosing is wired here and unhooked by CloseWorkgroup and Dispose.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.panHeader = new System.Windows.Forms.Panel();
            this.panAlmevanServerStatus = new System.Windows.Forms.Panel();
            this.pbAlmevanLogo = new System.Windows.Forms.PictureBox();
            this.panMain = new System.Windows.Forms.Panel();
            this.panHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbAlmevanLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // panHeader
            // 
            this.panHeader.AccessibleName = "panHeader";
            this.panHeader.Controls.Add(this.panAlmevanServerStatus);
            this.panHeader.Controls.Add(this.pbAlmevanLogo);
            this.panHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panHeader.Location = new System.Drawing.Point(0, 0);
            this.panHeader.Margin = new System.Windows.Forms.Padding(0);
            this.panHeader.Name = "panHeader";
            this.panHeader.Size = new System.Drawing.Size(1008, 63);
            this.panHeader.TabIndex = 0;
            // 
            // panAlmevanServerStatus
            // 
            this.panAlmevanServerStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panAlmevanServerStatus.Location = new System.Drawing.Point(952, 12);
            this.panAlmevanServerStatus.Name = "panAlmevanServerStatus";
            this.panAlmevanServerStatus.Size = new System.Drawing.Size(44, 36);
            this.panAlmevanServerStatus.TabIndex = 1;
            // 
            // pbAlmevanLogo
            // 
            this.pbAlmevanLogo.AccessibleName = "pbAlmevanLogo";
            this.pbAlmevanLogo.Image = global::Almevan.Workgroup.Properties.Resources.MainLogo;
            this.pbAlmevanLogo.Location = new System.Drawing.Point(12, 12);
            this.pbAlmevanLogo.Name = "pbAlmevanLogo";
            this.pbAlmevanLogo.Size = new System.Drawing.Size(158, 38);
            this.pbAlmevanLogo.TabIndex = 0;
            this.pbAlmevanLogo.TabStop = false;
            // 
            // panMain
            // 
            this.panMain.AccessibleName = "panMain";
            this.panMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panMain.Location = new System.Drawing.Point(0, 63);
            this.panMain.Margin = new System.Windows.Forms.Padding(0);
            this.panMain.Name = "panMain";
            this.panMain.Size = new System.Drawing.Size(1008, 667);
            this.panMain.TabIndex = 2;
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1008, 730);
            this.Controls.Add(this.panMain);
            this.Controls.Add(this.panHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 650);
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Almevan Workgroup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.View_FormClosing);
            this.panHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbAlmevanLogo)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion   
    }
}
