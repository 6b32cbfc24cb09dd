/*
 * Hosts two stacked message lists in a split container, one in an upper panel labelled as original
 * and one in a lower panel labelled as de-identified, plus a data-element area and a tab whose
 * title shows the selected message number. The constructor builds the layout and then registers
 * with the presenter. The Show methods hand creation to NavigationManager, and the AddControlTo
 * methods place the resulting controls into their panels. Once both lists are hosted, scrolling
 * either one moves the other to the same position. The expand/collapse buttons and the splitter
 * handler share one saved splitter distance, so collapsing and restoring either panel returns to
 * the last distance that was saved.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI
{
    public class LogDeIdentifierControl : BaseControl, ILogDeIdentifierControlView
    {
        private LogDeIdentifierControlPresenter _presenter;
        private LogDeIdentifierModel _logDeIdentifier;
        private LogMessageListControl _logMessageListControlBefore;
        private LogMessageListControl _logMessageListControlAfter;
        /// <summary>
        /// Saved just before either panel collapses and read back when either expands, so both
        /// buttons restore from the same value.
        /// </summary>
        private int _splitContainerPreviousSplitterDistance;

        public LogDeIdentifierControl(LogDeIdentifierControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();

            // Read only after InitializeComponent, because the designer resources set the initial
            // distance; RegisterView comes last so every designer control already exists when the
            // presenter gets the view.
            _splitContainerPreviousSplitterDistance = splitContainer.SplitterDistance;
            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

        private void btnExpandCollapseBefore_Click(object sender, EventArgs e)
        {
            try
            {
                // When the button reports collapsed, the current distance is saved and the upper
                // panel shrinks to its 22-pixel menu strip, whose height the designer fixes with
                // equal minimum and maximum sizes.
                if (btnExpandCollapseBefore.Collapsed)
                {
                    _splitContainerPreviousSplitterDistance = splitContainer.SplitterDistance;
                    splitContainer.SplitterDistance = panelMenuBefore.Height;
                }
                else
                {
                    // Expanding never leaves the upper panel under 150 pixels; a distance saved
                    // while it was collapsed, such as 22, restores as 150.
                    splitContainer.SplitterDistance = Math.Max(_splitContainerPreviousSplitterDistance, 150);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void btnExpandCollapseAfter_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnExpandCollapseAfter.Collapsed)
                {
                    _splitContainerPreviousSplitterDistance = splitContainer.SplitterDistance;
                    // Moving the splitter down by the lower content panel's height leaves only the
                    // lower menu strip visible.
                    splitContainer.SplitterDistance += panelContentAfter.Height;
                }
                else
                {
                    // Restoring is capped so the lower panel keeps at least 150 pixels: with a
                    // height of 600 and a saved distance of 550, the splitter goes to 450.
                    splitContainer.SplitterDistance = Math.Min(_splitContainerPreviousSplitterDistance, splitContainer.Height - 150);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void LogMessageListControlBefore_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {

                // A matching position is not written again, so if setting ScrollPosition raises
                // Scroll on the other list, the mirroring stops there instead of bouncing back and
                // forth.
                if (_logMessageListControlBefore != null && _logMessageListControlAfter != null &&
                    _logMessageListControlBefore.ScrollPosition != _logMessageListControlAfter.ScrollPosition)
                {
                    _logMessageListControlAfter.ScrollPosition = _logMessageListControlBefore.ScrollPosition;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        private void LogMessageListControlAfter_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                if (_logMessageListControlBefore != null && _logMessageListControlAfter != null &&
                    _logMessageListControlBefore.ScrollPosition != _logMessageListControlAfter.ScrollPosition)
                {
                    _logMessageListControlBefore.ScrollPosition = _logMessageListControlAfter.ScrollPosition;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Snaps a splitter dragged near either edge fully closed and keeps both buttons' Collapsed
        /// flags in step with where the splitter ends up.
        /// </summary>
        private void splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try
            {
                // Dropping within 50 pixels of the top, for example at 40, snaps to 22, the menu
                // strip height, so only the upper strip stays visible.
                if (splitContainer.SplitterDistance <= 50)
                {
                    splitContainer.SplitterDistance = 22;
                    btnExpandCollapseBefore.Collapsed = true;
                }
                else
                {
                    btnExpandCollapseBefore.Collapsed = false;
                }

                // With a height of 600 and a splitter width of 4, any distance of 550 or more
                // snaps to 600 - 22 - 4 = 574, leaving the lower strip exactly 22 pixels.
                if (splitContainer.SplitterDistance >= splitContainer.Height - 50)
                {
                    splitContainer.SplitterDistance = splitContainer.Height - 22 - splitContainer.SplitterWidth;
                    btnExpandCollapseAfter.Collapsed = true;
                }
                else
                {
                    btnExpandCollapseAfter.Collapsed = false;
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Plain storage with no change notification; setting it does not refresh any control.
        /// </summary>
        public LogDeIdentifierModel LogDeIdentifier
        {
            get { return _logDeIdentifier; }
            set { _logDeIdentifier = value; }
        }

        /// <summary>
        /// Each Show method passes this control to NavigationManager and returns the presenter it
        /// creates; the editor is shown against TopForm together with its model.
        /// </summary>
        public LogMessageListControlPresenter ShowLogMessageListControlBefore()
        {
            return NavigationManager.Instance.ShowLogMessageListControlBefore(this);
        }

        public LogMessageListControlPresenter ShowLogMessageListControlAfter()
        {
            return NavigationManager.Instance.ShowLogMessageListControlAfter(this);
        }

        public LogDataElementControlPresenter ShowLogDataElementControl()
        {
            return NavigationManager.Instance.ShowLogDataElementControl(this);
        }

        public HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data)
        {
            return NavigationManager.Instance.ShowHL7MessageEditor(TopForm, data);
        }

        /// <summary>
        /// A total of int.MaxValue means the count is unknown and appears as "?"; for example (3,
        /// int.MaxValue) fills the resource format with 3 and "?".
        /// </summary>
        public void UpdateSelectedMessageNumber(int preview, int total)
        {
            var message = string.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblLogDeIdentifierControlMessageNumber"),
                preview, total != int.MaxValue ? total.ToString() : "?");
            tabPageMessage.Text = message;
        }

        public void AddControlToDataElement(Control control)
        {
            // Children are disposed before Clear, which only removes them; ToList takes a snapshot
            // because disposing a child also removes it from the collection being looped. A null
            // argument simply empties the panel.
            foreach (Control c in sptMain.Panel1.Controls.OfType<Control>().ToList())
            {
                c.Dispose();
            }
            sptMain.Panel1.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                sptMain.Panel1.Controls.Add(control);
            }
        }

        public void AddControlToMessagesBefore(Control control)
        {
            foreach (Control c in panelContentBefore.Controls.OfType<Control>().ToList())
            {
                c.Dispose();
            }
            panelContentBefore.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                panelContentBefore.Controls.Add(control);

                // Only a LogMessageListControl is kept and hooked for scroll mirroring; any other
                // control is just hosted.
                if (control is LogMessageListControl)
                {
                    _logMessageListControlBefore = control as LogMessageListControl;

                    _logMessageListControlBefore.Scroll += LogMessageListControlBefore_Scroll;
                }
            }
        }

        public void AddControlToMessagesAfter(Control control)
        {
            foreach (Control c in panelContentAfter.Controls.OfType<Control>().ToList())
            {
                c.Dispose();
            }
            panelContentAfter.Controls.Clear();
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                panelContentAfter.Controls.Add(control);

                if (control is LogMessageListControl)
                {
                    _logMessageListControlAfter = control as LogMessageListControl;

                    _logMessageListControlAfter.Scroll += LogMessageListControlAfter_Scroll;
                }
            }
        }

        /// <summary>
        /// Unhooks event handlers, unregisters from the presenter and disposes the hosted lists;
        /// any exception in that block is swallowed, so components and the base class are still
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    splitContainer.SplitterMoved -= splitContainer_SplitterMoved;
                    btnExpandCollapseBefore.Click -= btnExpandCollapseBefore_Click;
                    btnExpandCollapseAfter.Click -= btnExpandCollapseAfter_Click;

                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }

                    if (_logMessageListControlBefore != null)
                    {
                        _logMessageListControlBefore.Scroll -= LogMessageListControlBefore_Scroll;
                    }

                    if (_logMessageListControlAfter != null)
                    {
                        _logMessageListControlAfter.Scroll -= LogMessageListControlAfter_Scroll;
                    }

                    foreach (var control in panelContentBefore.Controls)
                    {
                        ((Control)control).Dispose();
                    }
                    foreach (var control in panelContentAfter.Controls)
                    {
                        ((Control)control).Dispose();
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

        #region Designer
        private IContainer components = null;
        private System.Windows.Forms.SplitContainer sptMain;
        private Almevan.Shared.UI.TabControl tabControlMessage;
        private Almevan.Shared.UI.TabPage tabPageMessage;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.Panel panelMenuBefore;
        private System.Windows.Forms.Panel panelContentBefore;
        private System.Windows.Forms.Panel panelMenuAfter;
        private System.Windows.Forms.Panel panelContentAfter;
        private ButtonExpandCollapse btnExpandCollapseBefore;
        private ButtonExpandCollapse btnExpandCollapseAfter;
        private System.Windows.Forms.Label labelOriginal;
        private System.Windows.Forms.Label labelDeIdentified;

        /// <summary>
        /// Builds the nested layout: sptMain holds the data-element area in Panel1 and the tab in
        /// Panel2, and the tab holds the before/after split container. Sizes and positions come
        /// from the resource file via ApplyResources, and layout stays suspended until every child
        /// has been added.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogDeIdentifierControl));
            this.sptMain = new System.Windows.Forms.SplitContainer();
            this.tabControlMessage = new Almevan.Shared.UI.TabControl();
            this.tabPageMessage = new Almevan.Shared.UI.TabPage();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelContentBefore = new System.Windows.Forms.Panel();
            this.panelMenuBefore = new System.Windows.Forms.Panel();
            this.labelOriginal = new System.Windows.Forms.Label();
            this.btnExpandCollapseBefore = new Almevan.Shared.UI.ButtonExpandCollapse();
            this.panelContentAfter = new System.Windows.Forms.Panel();
            this.panelMenuAfter = new System.Windows.Forms.Panel();
            this.labelDeIdentified = new System.Windows.Forms.Label();
            this.btnExpandCollapseAfter = new Almevan.Shared.UI.ButtonExpandCollapse();
            this.sptMain.Panel2.SuspendLayout();
            this.sptMain.SuspendLayout();
            this.tabControlMessage.SuspendLayout();
            this.tabPageMessage.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelMenuBefore.SuspendLayout();
            this.panelMenuAfter.SuspendLayout();
            this.SuspendLayout();
            // 
            // sptMain
            // 
            resources.ApplyResources(this.sptMain, "sptMain");
            this.sptMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.sptMain.Name = "sptMain";
            // 
            // sptMain.Panel2
            // 
            this.sptMain.Panel2.Controls.Add(this.tabControlMessage);
            // 
            // tabControlMessage
            // 
            resources.ApplyResources(this.tabControlMessage, "tabControlMessage");
            this.tabControlMessage.Controls.Add(this.tabPageMessage);
            this.tabControlMessage.Name = "tabControlMessage";
            this.tabControlMessage.SelectedIndex = 0;
            this.tabControlMessage.SelectedTab = this.tabPageMessage;
            // 
            // tabPageMessage
            // 
            this.tabPageMessage.BackColor = System.Drawing.Color.White;
            this.tabPageMessage.Controls.Add(this.splitContainer);
            this.tabPageMessage.Displayed = true;
            resources.ApplyResources(this.tabPageMessage, "tabPageMessage");
            this.tabPageMessage.ForeColor = System.Drawing.Color.Black;
            this.tabPageMessage.ImageIndex = -1;
            this.tabPageMessage.IsHighlighted = false;
            this.tabPageMessage.Name = "tabPageMessage";
            // 
            // splitContainer
            // 
            resources.ApplyResources(this.splitContainer, "splitContainer");
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.panelContentBefore);
            this.splitContainer.Panel1.Controls.Add(this.panelMenuBefore);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.panelContentAfter);
            this.splitContainer.Panel2.Controls.Add(this.panelMenuAfter);
            this.splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer_SplitterMoved);
            // 
            // panelContentBefore
            // 
            resources.ApplyResources(this.panelContentBefore, "panelContentBefore");
            this.panelContentBefore.Name = "panelContentBefore";
            // 
            // panelMenuBefore
            // 
            this.panelMenuBefore.Controls.Add(this.labelOriginal);
            this.panelMenuBefore.Controls.Add(this.btnExpandCollapseBefore);
            resources.ApplyResources(this.panelMenuBefore, "panelMenuBefore");
            this.panelMenuBefore.MaximumSize = new System.Drawing.Size(0, 22);
            this.panelMenuBefore.MinimumSize = new System.Drawing.Size(0, 22);
            this.panelMenuBefore.Name = "panelMenuBefore";
            // 
            // labelOriginal
            // 
            resources.ApplyResources(this.labelOriginal, "labelOriginal");
            this.labelOriginal.BackColor = System.Drawing.Color.White;
            this.labelOriginal.ForeColor = System.Drawing.Color.Black;
            this.labelOriginal.Name = "labelOriginal";
            // 
            // btnExpandCollapseBefore
            // 
            resources.ApplyResources(this.btnExpandCollapseBefore, "btnExpandCollapseBefore");
            this.btnExpandCollapseBefore.Collapsed = false;
            this.btnExpandCollapseBefore.CollapseDirection = Almevan.Shared.UI.ButtonExpandCollapse.Direction.Up;
            this.btnExpandCollapseBefore.Name = "btnExpandCollapseBefore";
            this.btnExpandCollapseBefore.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnExpandCollapseBefore.UseVisualStyleBackColor = true;
            this.btnExpandCollapseBefore.Click += new System.EventHandler(this.btnExpandCollapseBefore_Click);
            // 
            // panelContentAfter
            // 
            resources.ApplyResources(this.panelContentAfter, "panelContentAfter");
            this.panelContentAfter.Name = "panelContentAfter";
            // 
            // panelMenuAfter
            // 
            this.panelMenuAfter.Controls.Add(this.labelDeIdentified);
            this.panelMenuAfter.Controls.Add(this.btnExpandCollapseAfter);
            resources.ApplyResources(this.panelMenuAfter, "panelMenuAfter");
            this.panelMenuAfter.MaximumSize = new System.Drawing.Size(0, 22);
            this.panelMenuAfter.MinimumSize = new System.Drawing.Size(0, 22);
            this.panelMenuAfter.Name = "panelMenuAfter";
            // 
            // labelDeIdentified
            // 
            resources.ApplyResources(this.labelDeIdentified, "labelDeIdentified");
            this.labelDeIdentified.BackColor = System.Drawing.Color.White;
            this.labelDeIdentified.ForeColor = System.Drawing.Color.Black;
            this.labelDeIdentified.Name = "labelDeIdentified";
            // 
            // btnExpandCollapseAfter
            // 
            resources.ApplyResources(this.btnExpandCollapseAfter, "btnExpandCollapseAfter");
            this.btnExpandCollapseAfter.Collapsed = false;
            this.btnExpandCollapseAfter.CollapseDirection = Almevan.Shared.UI.ButtonExpandCollapse.Direction.Down;
            this.btnExpandCollapseAfter.Name = "btnExpandCollapseAfter";
            this.btnExpandCollapseAfter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.btnExpandCollapseAfter.UseVisualStyleBackColor = true;
            this.btnExpandCollapseAfter.Click += new System.EventHandler(this.btnExpandCollapseAfter_Click);
            // 
            // LogDeIdentifierControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.sptMain);
            this.Name = "LogDeIdentifierControl";
            this.sptMain.Panel2.ResumeLayout(false);
            this.sptMain.ResumeLayout(false);
            this.tabControlMessage.ResumeLayout(false);
            this.tabPageMessage.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panelMenuBefore.ResumeLayout(false);
            this.panelMenuBefore.PerformLayout();
            this.panelMenuAfter.ResumeLayout(false);
            this.panelMenuAfter.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
