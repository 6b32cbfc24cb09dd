/*
 * Hosts two tabs, one for table entries and one for data distribution, and places a child control
 * into a tab's panel through AddControl. The constructor builds the child controls and then
 * registers this view, together with a resource manager, with the presenter it is given. Clicks on
 * the two header links are passed on as the two public events. The FieldDataDistributionMode
 * setter decides which link is shown, and Dispose detaches the handlers and unregisters the view.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared.UI;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LinkLabel = Almevan.Shared.UI.LinkLabel;
using TabControl = Almevan.Shared.UI.TabControl;
using TabPage = Almevan.Shared.UI.TabPage;

namespace Almevan.Conformance.Shared
{
    public class ElementTableDetailControl :
        BaseControl, IElementTableDetailControlView
    {
        #region Private variables

        /// <summary>
        /// Set once in the constructor; Dispose calls UnregisterView on it only when it is not
        /// null.
        /// </summary>
        private Presentation.ElementTableDetailControlPresenter _presenter;
        private ElementTableDetailModel _elementTableDetail;
        /// <summary>
        /// Backing field for FieldDataDistributionMode; assigning it directly would not update link
        /// visibility, which only the property setter does.
        /// </summary>
        private FieldDataDistributionMode _fieldDataDistributionMode;
        private IContainer components;
        private TabControl tabMain;
        private TabPage tabTableEntries;
        private Panel panTableEntries;
        private Label lblTableEntries;
        private TabPage tabDataDistribution;
        private Panel panDataDistribution;
        private Label lblDataDistribution;
        private LinkLabel btnShowForTriggerEventOnly;
        private LinkLabel btnShowForAllTriggerEvent;
        private TableLayoutPanel tlpDataDistributionHeader;

        #endregion

        #region Events

        public event EventHandler<EventArgs> ShowForAllTriggerEvent_Clicked;

        public event EventHandler<EventArgs> ShowForTriggerEventOnly_Clicked;

        #endregion

        #region Constructor

        public ElementTableDetailControl(Presentation.ElementTableDetailControlPresenter presenter)
        {            
            _presenter = presenter;
            // Must run before RegisterView, because the view properties dereference the child
            // control fields, which are null until this call creates them.
            InitializeComponent();
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        #endregion

        #region Public methods

        public Presentation.ElementTableDetailModel ElementTableDetail
        {
            get { return _elementTableDetail; }
            set { _elementTableDetail = value; }
        }

        public Presentation.TabElementTableDetail SelectedTabElementTableDetail
        {
            // Relies on the tab page indices matching the numeric values of TabElementTableDetail;
            // an index with no matching member still casts without error and gives an undefined
            // enum value.
            get { return (TabElementTableDetail)tabMain.SelectedIndex; }
            set { tabMain.SelectedIndex = (int)value; }
        }

        public bool DataDistributionEnabled
        {
            get { return tabDataDistribution.Displayed; }
            set { tabDataDistribution.Displayed = value; }
        }

        public string TableEntriesMessage
        {
            get { return lblTableEntries.Text; }
            set { lblTableEntries.Text = value; }
        }

        public string DataDistributionDescription
        {
            set { lblDataDistribution.Text = value; }
        }

        public string ShowForTriggerEventOnlyText
        {
            set { btnShowForTriggerEventOnly.Text = value;}
        }

        public FieldDataDistributionMode FieldDataDistributionMode
        {
            get { return _fieldDataDistributionMode; }
            set
            {
                _fieldDataDistributionMode = value;
                // AllTriggerEvent shows only the trigger-event-only link, SpecificTriggerEvent
                // shows only the all-trigger-event link, and any other value hides both.
                btnShowForTriggerEventOnly.Visible = value == FieldDataDistributionMode.AllTriggerEvent;
                btnShowForAllTriggerEvent.Visible = value == FieldDataDistributionMode.SpecificTriggerEvent;
            }
        }

        public Almevan.Shared.UI.Presentation.TableEntryControlPresenter ShowTableEntryControl()
        {
            return NavigationManager.Instance.ShowTableEntryControl(this);
        }

        public Almevan.Shared.HL7.UI.Presentation.LogDataDistributionControlPresenter ShowLogDataDistributionControl()
        {
            return NavigationManager.Instance.ShowLogDataDistributionControl(this);
        }

        /// <summary>
        /// The control is docked to fill before it is placed. A tab with no matching case, or a
        /// disposed panel, leaves the control unattached. Clear removes the previous child without
        /// disposing it, so the panel ends up with only the new control.
        /// </summary>
        public void AddControl(Control control, TabElementTableDetail tab)
        {
            control.Dock = System.Windows.Forms.DockStyle.Fill;

            Control panel = null;

            switch (tab)
            {
                case TabElementTableDetail.DataDistribution:
                    panel = panDataDistribution;
                    break;
                case TabElementTableDetail.TableEntries:
                    panel = panTableEntries;
                    break;
            }

            if (panel != null
                && !panel.IsDisposed)
            {
                panel.Controls.Clear();
                panel.Controls.Add(control);
            }
        }

        #endregion

        #region Protected

        protected void OnShowForAllTriggerEvent_Clicked(object sender, EventArgs e)
        {
            // A null event means no subscribers, and invoking it would throw.
            if (ShowForAllTriggerEvent_Clicked != null)
            {
                ShowForAllTriggerEvent_Clicked(sender, e);
            }
        }

        protected void OnShowForTriggerEventOnly_Clicked(object sender, EventArgs e)
        {
            if (ShowForTriggerEventOnly_Clicked != null)
            {
                ShowForTriggerEventOnly_Clicked(sender, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Passes the link's own sender and click arguments through, so subscribers receive
        /// LinkLabelLinkClickedEventArgs typed as EventArgs.
        /// </summary>
        private void btnShowForAllTriggerEvent_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnShowForAllTriggerEvent_Clicked(sender, e);
        }

        private void btnShowForTriggerEventOnly_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnShowForTriggerEventOnly_Clicked(sender, e);
        }

        #endregion

        #region Region

        /// <summary>
        /// Detaching handlers and unregistering sit inside the try, so an exception there does not
        /// stop the components and the base control from being disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    btnShowForAllTriggerEvent.LinkClicked -= btnShowForAllTriggerEvent_LinkClicked;
                    btnShowForTriggerEventOnly.LinkClicked -= btnShowForTriggerEventOnly_LinkClicked;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch
                {
                    //suppressed
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Builds the layout. The data-distribution header is a three-column table: the description
        /// label takes 100% of the width, and each link sits in an auto-sized column. The
        /// all-trigger-event link starts hidden and the other link starts visible, the same state
        /// that setting FieldDataDistributionMode to AllTriggerEvent produces.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabMain = new TabControl();
            this.tabTableEntries = new TabPage();
            this.panTableEntries = new Panel();
            this.lblTableEntries = new Label();
            this.tabDataDistribution = new TabPage();
            this.panDataDistribution = new Panel();
            this.tlpDataDistributionHeader = new System.Windows.Forms.TableLayoutPanel();
            this.lblDataDistribution = new Label();
            this.btnShowForTriggerEventOnly = new Almevan.Shared.UI.LinkLabel();
            this.btnShowForAllTriggerEvent = new Almevan.Shared.UI.LinkLabel();
            this.tabMain.SuspendLayout();
            this.tabTableEntries.SuspendLayout();
            this.tabDataDistribution.SuspendLayout();
            this.tlpDataDistributionHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.AccessibleName = "tabMain";
            this.tabMain.Controls.Add(this.tabDataDistribution);
            this.tabMain.Controls.Add(this.tabTableEntries);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Margin = new System.Windows.Forms.Padding(0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 1;
            this.tabMain.SelectedTab = this.tabDataDistribution;
            this.tabMain.Size = new System.Drawing.Size(399, 363);
            this.tabMain.TabIndex = 0;
            this.tabMain.Text = "tabControl1";
            // 
            // tabTableEntries
            // 
            this.tabTableEntries.AccessibleName = "tabTableEntries";
            this.tabTableEntries.BackColor = System.Drawing.Color.White;
            this.tabTableEntries.Controls.Add(this.panTableEntries);
            this.tabTableEntries.Controls.Add(this.lblTableEntries);
            this.tabTableEntries.Displayed = true;
            this.tabTableEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabTableEntries.ImageIndex = -1;
            this.tabTableEntries.IsHighlighted = false;
            this.tabTableEntries.Location = new System.Drawing.Point(4, 30);
            this.tabTableEntries.Name = "tabTableEntries";
            this.tabTableEntries.Size = new System.Drawing.Size(391, 329);
            this.tabTableEntries.TabIndex = 0;
            this.tabTableEntries.Text = "Data Table";
            // 
            // panTableEntries
            // 
            this.panTableEntries.AccessibleName = "panTableEntries";
            this.panTableEntries.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panTableEntries.Location = new System.Drawing.Point(0, 37);
            this.panTableEntries.Margin = new System.Windows.Forms.Padding(0);
            this.panTableEntries.Name = "panTableEntries";
            this.panTableEntries.Size = new System.Drawing.Size(391, 292);
            this.panTableEntries.TabIndex = 1;
            // 
            // lblTableEntries
            // 
            this.lblTableEntries.AccessibleName = "lblTableEntries";
            this.lblTableEntries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTableEntries.Location = new System.Drawing.Point(0, 9);
            this.lblTableEntries.Name = "lblTableEntries";
            this.lblTableEntries.Size = new System.Drawing.Size(391, 25);
            this.lblTableEntries.TabIndex = 0;
            this.lblTableEntries.Text = "Values from table";
            // 
            // tabDataDistribution
            // 
            this.tabDataDistribution.AccessibleName = "tabDataDistribution";
            this.tabDataDistribution.BackColor = System.Drawing.Color.White;
            this.tabDataDistribution.Controls.Add(this.panDataDistribution);
            this.tabDataDistribution.Controls.Add(this.tlpDataDistributionHeader);
            this.tabDataDistribution.Displayed = true;
            this.tabDataDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDataDistribution.ImageIndex = -1;
            this.tabDataDistribution.IsHighlighted = false;
            this.tabDataDistribution.Location = new System.Drawing.Point(4, 30);
            this.tabDataDistribution.Name = "tabDataDistribution";
            this.tabDataDistribution.Size = new System.Drawing.Size(391, 329);
            this.tabDataDistribution.TabIndex = 1;
            this.tabDataDistribution.Text = "Data Distribution";
            // 
            // panDataDistribution
            // 
            this.panDataDistribution.AccessibleName = "panDataDistribution";
            this.panDataDistribution.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panDataDistribution.Location = new System.Drawing.Point(0, 34);
            this.panDataDistribution.Margin = new System.Windows.Forms.Padding(0);
            this.panDataDistribution.Name = "panDataDistribution";
            this.panDataDistribution.Size = new System.Drawing.Size(391, 295);
            this.panDataDistribution.TabIndex = 3;
            // 
            // tlpDataDistributionHeader
            // 
            this.tlpDataDistributionHeader.ColumnCount = 3;
            this.tlpDataDistributionHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDataDistributionHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDataDistributionHeader.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDataDistributionHeader.Controls.Add(this.lblDataDistribution, 0, 0);
            this.tlpDataDistributionHeader.Controls.Add(this.btnShowForTriggerEventOnly, 1, 0);
            this.tlpDataDistributionHeader.Controls.Add(this.btnShowForAllTriggerEvent, 2, 0);
            this.tlpDataDistributionHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpDataDistributionHeader.Location = new System.Drawing.Point(0, 0);
            this.tlpDataDistributionHeader.Name = "tlpDataDistributionHeader";
            this.tlpDataDistributionHeader.RowCount = 1;
            this.tlpDataDistributionHeader.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDataDistributionHeader.Size = new System.Drawing.Size(391, 34);
            this.tlpDataDistributionHeader.TabIndex = 5;
            // 
            // lblDataDistribution
            // 
            this.lblDataDistribution.AccessibleName = "lblDataDistribution";
            this.lblDataDistribution.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDataDistribution.AutoSize = true;
            this.lblDataDistribution.Location = new System.Drawing.Point(3, 0);
            this.lblDataDistribution.Name = "lblDataDistribution";
            this.lblDataDistribution.Size = new System.Drawing.Size(39, 34);
            this.lblDataDistribution.TabIndex = 2;
            this.lblDataDistribution.Text = "Values found in field";
            this.lblDataDistribution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnShowForTriggerEventOnly
            // 
            this.btnShowForTriggerEventOnly.AccessibleName = "btnShowForTriggerEventOnly";
            this.btnShowForTriggerEventOnly.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowForTriggerEventOnly.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShowForTriggerEventOnly.AutoSize = true;
            this.btnShowForTriggerEventOnly.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowForTriggerEventOnly.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowForTriggerEventOnly.Location = new System.Drawing.Point(50, 10);
            this.btnShowForTriggerEventOnly.Name = "btnShowForTriggerEventOnly";
            this.btnShowForTriggerEventOnly.Size = new System.Drawing.Size(167, 13);
            this.btnShowForTriggerEventOnly.TabIndex = 4;
            this.btnShowForTriggerEventOnly.TabStop = true;
            this.btnShowForTriggerEventOnly.Text = "Show values for trigger event only";
            this.btnShowForTriggerEventOnly.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShowForTriggerEventOnly.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowForTriggerEventOnly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowForTriggerEventOnly_LinkClicked);
            // 
            // btnShowForAllTriggerEvent
            // 
            this.btnShowForAllTriggerEvent.AccessibleName = "btnShowForAllTriggerEvent";
            this.btnShowForAllTriggerEvent.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(180)))), ((int)(((byte)(62)))));
            this.btnShowForAllTriggerEvent.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnShowForAllTriggerEvent.AutoSize = true;
            this.btnShowForAllTriggerEvent.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(202)))), ((int)(((byte)(194)))));
            this.btnShowForAllTriggerEvent.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(116)))), ((int)(((byte)(178)))));
            this.btnShowForAllTriggerEvent.Location = new System.Drawing.Point(223, 10);
            this.btnShowForAllTriggerEvent.Name = "btnShowForAllTriggerEvent";
            this.btnShowForAllTriggerEvent.Size = new System.Drawing.Size(165, 13);
            this.btnShowForAllTriggerEvent.TabIndex = 3;
            this.btnShowForAllTriggerEvent.TabStop = true;
            this.btnShowForAllTriggerEvent.Text = "Show Values for All Trigger Event";
            this.btnShowForAllTriggerEvent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnShowForAllTriggerEvent.Visible = false;
            this.btnShowForAllTriggerEvent.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.btnShowForAllTriggerEvent.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnShowForAllTriggerEvent_LinkClicked);
            // 
            // ElementTableDetailControl
            // 
            this.AccessibleName = "ElementTableDetailControl";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tabMain);
            this.Name = "ElementTableDetailControl";
            this.Size = new System.Drawing.Size(399, 363);
            this.tabMain.ResumeLayout(false);
            this.tabTableEntries.ResumeLayout(false);
            this.tabDataDistribution.ResumeLayout(false);
            this.tlpDataDistributionHeader.ResumeLayout(false);
            this.tlpDataDistributionHeader.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
