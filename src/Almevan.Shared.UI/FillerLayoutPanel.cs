/*
 * A top-down, non-wrapping flow panel that stretches each child to the panel's usable width. It
 * also grows one designated filler control so that all the children together fill the panel's
 * height. On every layout pass, after the base flow layout, AdjustControlsSize adds up the heights
 * of the other children and the filler's minimum height, then gives any leftover height to the
 * filler. The filler has to be registered through AddFillerControl; a control added with
 * Controls.Add is sized like any other child.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Special layout panel to autofill remaining space with a special control
    /// </summary>
    public class FillerLayoutPanel : FlowLayoutPanel
    {
        #region Constants
        private const AnchorStyles TOP_PANELS_ANCHORS = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        private const AnchorStyles BOTTOM_PANELS_ANCHORS = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        private const AnchorStyles FILLER_PANEL_ANCHORS = AnchorStyles.Top | AnchorStyles.Left;
        private const int PADDING = 5;
        #endregion //Constants

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public FillerLayoutPanel()
        {
            AutoScroll = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Dock = DockStyle.Fill;
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
        }
        #endregion //Constructor

        #region Overriden Methods
        /// <summary>
        /// Raises the System.Windows.Forms.Control.Layout event.
        /// </summary>
        /// <param name="levent"></param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Runs after the base layout, so it works on the positions the flow layout has just
            // produced.
            AdjustControlsSize();
        }
        #endregion //Overriden Methods

        #region Private Methods
        /// <summary>
        /// Adjusts the controls size depending on wether the scroll bar is visible or not.
        /// </summary>
        private void AdjustControlsSize()
        {
            // With no children there is nothing to size, and the method returns without suspending
            // layout.
            if (this.Controls.Count > 0)
            {
                //We take in account that the vertical scrollbar has a width
                int extendedWidth = this.Width - this.Margin.Left - this.Margin.Right - this.ScrollWidth;
                // Example: the panel is 300 high with zero margins. Two children are 21 and 100
                // high with 3px top and bottom margins each, which adds 27 + 106 = 133. A filler
                // with a 50 minimum height and the same margins adds 56, so the total is 189. That
                // leaves 111 spare pixels, and the filler is set to 161.
                _minHeightNeeded = this.Margin.Top + this.Margin.Bottom;

                this.SuspendLayout();
                foreach (Control c in this.Controls)
                {
                    int controlMargins = c.Margin.Top + c.Margin.Bottom;
                    if (c != _fillerControl)
                    {
                        SetWidthIfNeeded(c, extendedWidth);
                        _minHeightNeeded += c.Height + controlMargins;
                    }
                    else
                    {
                        // Only the filler's minimum height is counted, so the height it was given
                        // on an earlier pass does not feed back into this total.
                        _minHeightNeeded += c.MinimumSize.Height + controlMargins;
                    }
                }
                if (_fillerControl != null)
                {
                    // This is negative when the content overflows the panel. It is clamped to
                    // zero, which keeps the filler at its minimum height and leaves the overflow
                    // to the scrollbar.
                    int extraPadding = this.Height - _minHeightNeeded;
                    SetSizeIfNeeded(_fillerControl, new Size(extendedWidth, _fillerControl.MinimumSize.Height + Math.Max(extraPadding, 0)));
                }
                this.ResumeLayout();
            }
        }
        #endregion //Private Methods

        #region Public Methods
        /// <summary>
        /// Adds the control that would act as the filler
        /// </summary>
        /// <param name="control"></param>
        public void AddFillerControl(Control control)
        {
            _fillerControl = control;
            Controls.Add(control);
        }
        #endregion //Public Methods

        #region Properties
        /// <summary>
        /// The width of the vertical scrollbar if visible else zero
        /// </summary>
        private int ScrollWidth => VerticalScroll.Visible ? SystemInformation.VerticalScrollBarWidth : 0;
        #endregion //Properties

        #region Helper Methods

        private void SetSizeIfNeeded(Control control, Size size)
        {
            // The equality check matters because ResumeLayout triggers another layout pass; when
            // sizes are unchanged, that pass makes no further changes and the cycle stops.
            if (!control.Size.Equals(size))
            {
                if (control.AutoSize)
                {
                    // For auto-sizing controls the size is imposed as a cap through MaximumSize
                    // instead of being assigned directly.
                    control.MaximumSize = size;
                }
                else
                {
                    control.Size = size;
                }
            }
        }

        private void SetWidthIfNeeded(Control control, int width)
        {
            if (control.Width != width)
            {
                if (control.AutoSize)
                {
                    // Auto-sizing children that are not UserControls keep their width unchanged.
                    if (control is UserControl userControl)
                    {
                        userControl.MaximumSize = new Size(width, control.MaximumSize.Height);
                    }
                }
                else
                {
                    control.Width = width;
                }
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Null until AddFillerControl is called. Calling it again replaces the reference, and the
        /// earlier filler stays in Controls as an ordinary child.
        /// </summary>
        private Control _fillerControl;
        /// <summary>
        /// Recomputed from scratch on every AdjustControlsSize call and only read within that call.
        /// </summary>
        private int _minHeightNeeded;
        #endregion //Fields
    }
}
