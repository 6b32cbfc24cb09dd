/*
 * Combines a breadcrumb and a link bar into one strip, with the link bar docked right and the
 * breadcrumb filling the rest. Clicks on either child are passed on through this control's own
 * events, so callers subscribe here instead of on the children. InitializeComponent creates both
 * children and hooks their events, and Dispose unhooks those same handlers. The Breadcrumb and
 * LinkBar properties hand out the children for direct setup.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public class NavigationBar : BaseControl
    {
        // Events

        #region Breadcrumb_Clicked

        [Category("Action")]
        public event System.EventHandler<Almevan.Shared.ObjectEventArgs> Breadcrumb_Clicked;
        #endregion
        #region LinkClicked

        /// <summary>
        /// The link bar's event is hooked straight to OnLinkBarClicked, so the sender here is the
        /// link bar and the index is passed through unchanged.
        /// </summary>
        [Category("Action")]
        public event LinkBarClickedEventHandler LinkClicked;
        #endregion

        // Fields

        #region IContainer components

        private System.ComponentModel.IContainer components;
        #endregion
        #region Breadcrumb breadcrumb

        private Breadcrumb breadcrumb;
        #endregion
        #region LinkBar linkBar

        private LinkBar linkBar;
        #endregion

        // Construct

        #region NavigationBar

        public NavigationBar()
        {
            InitializeComponent();
        }
        #endregion

        // Event Handlers

        #region breadCrumb_Breadcrumb_Clicked

        private void breadCrumb_Breadcrumb_Clicked(object sender, ObjectEventArgs e)
        {
            // Passes the original sender on, so subscribers see the breadcrumb rather than this
            // control as the sender.
            OnBreadcrumb_Clicked(sender, e);
        }
        #endregion

        // Properties

        #region Breadcrumb

        public Breadcrumb Breadcrumb
        {
            get { return breadcrumb; }
        }
        #endregion
        #region LinkBar

        public LinkBar LinkBar
        {
            get { return linkBar; }
        }
        #endregion

        // Methods

        #region ClearNavigationBar

        public void ClearNavigationBar()
        {
            // Only the breadcrumb is cleared; the link bar keeps its current links.
            breadcrumb.ClearBreadcrumb();
        }
        #endregion

        // Raise Events

        #region OnBreadcrumb_Clicked

        protected void OnBreadcrumb_Clicked(object sender, ObjectEventArgs e)
        {
            if (Breadcrumb_Clicked != null)
            {
                Breadcrumb_Clicked(sender, e);
            }
        }
        #endregion
        #region OnLinkBarClicked

        /// <summary>
        /// Its signature matches the link bar's event, which lets InitializeComponent subscribe it
        /// directly without a wrapper.
        /// </summary>
        protected void OnLinkBarClicked(object sender, LinkLabelLinkClickedEventArgs e, int index)
        {
            if (LinkClicked != null)
            {
                LinkClicked(sender, e, index);
            }
        }
        #endregion

        // Override Methods/Properties

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception raised while disposing, including one from base.Dispose, is swallowed.
            try
            {
                if (disposing)
                {
                    // These must match the subscriptions made in InitializeComponent.
                    breadcrumb.Breadcrumb_Clicked -= breadCrumb_Breadcrumb_Clicked;
                    linkBar.LinkClicked -= OnLinkBarClicked;

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch
            {
                // do nothing
            }
        }
        #endregion
        #region InitializeComponent

        /// <summary>
        /// The link bar is added after the Fill-docked breadcrumb, so it is docked first and the
        /// breadcrumb takes the remaining width. Layout is suspended while properties are set and
        /// runs once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            linkBar = new LinkBar();
            breadcrumb = new Breadcrumb();
            SuspendLayout();

            linkBar.AutoSize = true;
            linkBar.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            linkBar.Dock = DockStyle.Right;
            linkBar.LinkDelimiter = "|";
            linkBar.Links = new string[0];
            linkBar.Location = new System.Drawing.Point(324, 0);
            linkBar.Name = "linkBar";
            linkBar.SelectionIndex = -1;
            linkBar.Size = new System.Drawing.Size(6, 21);
            linkBar.TabIndex = 1;
            linkBar.LinkClicked += OnLinkBarClicked;

            breadcrumb.AccessibleName = "breadcrumb";
            breadcrumb.Dock = DockStyle.Fill;
            breadcrumb.Location = new System.Drawing.Point(0, 0);
            breadcrumb.Name = "breadcrumb";
            breadcrumb.Size = new System.Drawing.Size(324, 21);
            breadcrumb.TabIndex = 0;
            breadcrumb.Breadcrumb_Clicked += breadCrumb_Breadcrumb_Clicked;

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = System.Drawing.Color.White;
            Controls.Add(breadcrumb);
            Controls.Add(linkBar);
            Name = "NavigationBar";
            Size = new System.Drawing.Size(330, 21);

            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
