/*
 * A WinForms user control that edits a channel across four tabs (Summary, Source, Filter,
 * Destination) and serves as the view for a ChannelControlPresenter. The constructor builds the
 * tabs, opens on Summary, then registers itself with the presenter. Each Show method asks
 * NavigationManager.Instance to place a sub-control in one tab section and casts the returned
 * object to the expected presenter type. Tab changes made through the tab control are republished
 * as SelectedTabChanged, and Dispose detaches that handler and unregisters from the presenter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;
using Almevan.Connectors.Iguana.UI.Resources;
using Almevan.Shared.UI;

namespace Almevan.Connectors.Iguana.UI
{
    public class ChannelControl : BaseControl, IChannelControlView
    {
        private ChannelControlPresenter _presenter;
        private IContainer components;
        private Almevan.Shared.UI.TabControl tabControl;
        private Almevan.Shared.UI.TabPage tabPageSummary;
        private Almevan.Shared.UI.TabPage tabPageSource;
        private Almevan.Shared.UI.TabPage tabPageFilter;
        private Almevan.Shared.UI.TabPage tabPageDestination;

        public ChannelControl(ChannelControlPresenter presenter)
        {
            InitializeComponent();
            // InitializeComponent leaves Source selected (SelectedIndex = 1), so this switches to
            // Summary before the presenter is registered and can read SelectedTabChannelSection.
            tabControl.SelectedTab = tabPageSummary;
            _presenter = presenter;
            // Registration comes last, so the tab pages already exist when the presenter starts
            // working with this view.
            _presenter.RegisterView(this, Resource.ResourceManager);
        }



        private void ChannelControl_Load(object sender, EventArgs e)
        {

        }

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes this control as the sender, so subscribers get the channel control rather
            // than the inner tab control.
            OnSelectedTabChanged(this, EventArgs.Empty);
        }

        #region IChannelControlView Members

        public ChannelModel Channel
        {
            get;
            set;
        }

        public TabChannelSection SelectedTabChannelSection
        {
            // Any selection other than the Source, Filter and Destination pages, including no
            // selection, reads as Summary.
            get
            {
                if (tabControl.SelectedTab == tabPageSource)
                    return TabChannelSection.Source;
                if (tabControl.SelectedTab == tabPageFilter)
                    return TabChannelSection.Filter;
                if (tabControl.SelectedTab == tabPageDestination)
                    return TabChannelSection.Destination;
                else
                    return TabChannelSection.Summary;
            }
            set
            {
                // Uses the same mapping as AddControlToTab, so a value outside the enum selects
                // the Summary page.
                tabControl.SelectedTab=GetTabPageFromTabChannelSection(value);
            }
        }

        public ChannelSummaryControlPresenter ShowChannelSummaryControl()
        {
            // The cast throws InvalidCastException if NavigationManager returns a presenter of
            // another type; the section argument chooses the tab that receives the sub-control.
            return (ChannelSummaryControlPresenter)NavigationManager.Instance.ShowChannelSummaryControl(this, TabChannelSection.Summary);
        }

        public ChannelDatabaseControlPresenter ShowChannelDatabaseSourceControl()
        {
            return (ChannelDatabaseControlPresenter)NavigationManager.Instance.ShowChannelDatabaseControl(this, TabChannelSection.Source);
        }

        public ChannelFileControlPresenter ShowChannelFileSourceControl()
        {
            return (ChannelFileControlPresenter)NavigationManager.Instance.ShowChannelFileControl(this, TabChannelSection.Source);
        }

        public ChannelLLPListenerControlPresenter ShowChannelLLPListenerSourceControl()
        {
            return (ChannelLLPListenerControlPresenter)NavigationManager.Instance.ShowChannelLLPListenerControl(this, TabChannelSection.Source);
        }

        public ChannelChannelControlPresenter ShowChannelChannelSourceControl()
        {
            return (ChannelChannelControlPresenter)NavigationManager.Instance.ShowChannelChannelControl(this, TabChannelSection.Source);
        }

        /// <summary>
        /// The database, file and channel sub-controls serve both Source and Destination; only the
        /// section argument differs between the paired methods.
        /// </summary>
        public ChannelDatabaseControlPresenter ShowChannelDatabaseDestinationControl()
        {
            return (ChannelDatabaseControlPresenter)NavigationManager.Instance.ShowChannelDatabaseControl(this, TabChannelSection.Destination);
        }

        public ChannelFileControlPresenter ShowChannelFileDestinationControl()
        {
            return (ChannelFileControlPresenter)NavigationManager.Instance.ShowChannelFileControl(this, TabChannelSection.Destination);
        }

        public ChannelChannelControlPresenter ShowChannelChannelDestinationControl()
        {
            return (ChannelChannelControlPresenter)NavigationManager.Instance.ShowChannelChannelControl(this, TabChannelSection.Destination);
        }

        public ChannelFilterControlPresenter ShowChannelFilterControl()
        {
            return (ChannelFilterControlPresenter)NavigationManager.Instance.ShowChannelFilterControl(this, TabChannelSection.Filter);
        }

        #endregion
        public event EventHandler<EventArgs> SelectedTabChanged;
        /// <summary>
        /// Replaces a tab's contents: the page's existing children are disposed and removed, so
        /// afterwards it holds only the new control.
        /// </summary>
        internal void AddControlToTab(Control control, TabChannelSection section)
        {
            Almevan.Shared.UI.TabPage tabPage = GetTabPageFromTabChannelSection(section);

            foreach (Control c in tabPage.Controls)
            {
                c.Dispose();
            }

            tabPage.Controls.Clear();

            // Fill docking makes the new control take the page's whole client area.
            control.Dock = DockStyle.Fill;
            tabPage.Controls.Add(control);
        }

        protected void OnSelectedTabChanged(object sender, EventArgs e)
        {
            // The delegate is null when nothing has subscribed, so raising it without this check
            // would throw.
            if (SelectedTabChanged != null)
            {
                SelectedTabChanged(sender, e);
            }
        }

        private Almevan.Shared.UI.TabPage GetTabPageFromTabChannelSection(TabChannelSection section)
        {
            switch (section)
            {
                case TabChannelSection.Source:
                    return tabPageSource;
                case TabChannelSection.Filter:
                    return tabPageFilter;
                case TabChannelSection.Destination:
                    return tabPageDestination;
                // Summary and any value outside the enum both fall through to the Summary page.
                default: // Summary only one
                    return tabPageSummary;

            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooked first so selection changes during teardown no longer raise
                // SelectedTabChanged.
                tabControl.SelectedIndexChanged -= tabControl_SelectedIndexChanged;
                if (_presenter != null)
                {
                    // Tells the presenter to drop this view; the presenter was set in the
                    // constructor.
                    _presenter.UnregisterView();
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout bracket the setup so layout runs once after all tabs are
        /// configured.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl = new Almevan.Shared.UI.TabControl();
            this.tabPageSummary = new Almevan.Shared.UI.TabPage();
            this.tabPageSource = new Almevan.Shared.UI.TabPage();
            this.tabPageFilter = new Almevan.Shared.UI.TabPage();
            this.tabPageDestination = new Almevan.Shared.UI.TabPage();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.AccessibleName = "tabControl";
            this.tabControl.ActiveColor = Color.White;
            this.tabControl.BackColor = SystemColors.Control;
            this.tabControl.BorderColor = Color.FromArgb(169, 169, 169);
            this.tabControl.Controls.Add(this.tabPageSummary);
            this.tabControl.Controls.Add(this.tabPageSource);
            this.tabControl.Controls.Add(this.tabPageFilter);
            this.tabControl.Controls.Add(this.tabPageDestination);
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.HighlightedColor = Color.White;
            this.tabControl.ImageIndex = -1;
            this.tabControl.ImageList = null;
            this.tabControl.InactiveColor = SystemColors.Window;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Margin = new Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedColor = Color.White;
            this.tabControl.SelectedIndex = 1;
            this.tabControl.SelectedTab = this.tabPageSource;
            this.tabControl.Size = new Size(387, 275);
            this.tabControl.TabFont = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.tabControl.TabIndex = 0;
            this.tabControl.TabMargin = 3;
            this.tabControl.Text = "tabControl1";
            this.tabControl.UnselectedColor = Color.Black;
            this.tabControl.SelectedIndexChanged += new EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageSummary
            // 
            this.tabPageSummary.AccessibleName = "tabPageSummary";
            this.tabPageSummary.BackColor = Color.White;
            this.tabPageSummary.Displayed = true;
            this.tabPageSummary.Dock = DockStyle.Fill;
            this.tabPageSummary.ImageIndex = -1;
            this.tabPageSummary.IsHighlighted = false;
            this.tabPageSummary.Location = new Point(4, 30);
            this.tabPageSummary.Name = "tabPageSummary";
            this.tabPageSummary.Size = new Size(379, 241);
            this.tabPageSummary.TabIndex = 0;
            this.tabPageSummary.Text = "Channel";
            // 
            // tabPageSource
            // 
            this.tabPageSource.AccessibleName = "tabPageSource";
            this.tabPageSource.BackColor = Color.White;
            this.tabPageSource.Displayed = true;
            this.tabPageSource.Dock = DockStyle.Fill;
            this.tabPageSource.ImageIndex = -1;
            this.tabPageSource.IsHighlighted = false;
            this.tabPageSource.Location = new Point(4, 30);
            this.tabPageSource.Name = "tabPageSource";
            this.tabPageSource.Size = new Size(379, 241);
            this.tabPageSource.TabIndex = 1;
            this.tabPageSource.Text = "Source";
            // 
            // tabPageFilter
            // 
            this.tabPageFilter.AccessibleName = "tabPageFilter";
            this.tabPageFilter.BackColor = Color.White;
            this.tabPageFilter.Displayed = true;
            this.tabPageFilter.Dock = DockStyle.Fill;
            this.tabPageFilter.ImageIndex = -1;
            this.tabPageFilter.IsHighlighted = false;
            this.tabPageFilter.Location = new Point(4, 30);
            this.tabPageFilter.Name = "tabPageFilter";
            this.tabPageFilter.Size = new Size(379, 241);
            this.tabPageFilter.TabIndex = 2;
            this.tabPageFilter.Text = "Filter";
            // 
            // tabPageDestination
            // 
            this.tabPageDestination.AccessibleName = "tabPageDestination";
            this.tabPageDestination.BackColor = Color.White;
            this.tabPageDestination.Displayed = true;
            this.tabPageDestination.Dock = DockStyle.Fill;
            this.tabPageDestination.ImageIndex = -1;
            this.tabPageDestination.IsHighlighted = false;
            this.tabPageDestination.Location = new Point(4, 30);
            this.tabPageDestination.Name = "tabPageDestination";
            this.tabPageDestination.Size = new Size(379, 241);
            this.tabPageDestination.TabIndex = 3;
            this.tabPageDestination.Text = "Destination";
            // 
            // ChannelControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl);
            this.Name = "ChannelControl";
            this.Size = new Size(387, 275);
            this.Load += new EventHandler(this.ChannelControl_Load);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
