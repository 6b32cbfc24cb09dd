/*
 * Keeps the child controls of a scrollable panel stacked vertically, 5 pixels apart, ordering them
 * by their current Y position. AddChildControl inserts a control at an index in that order, pushes
 * the controls below it down and sizes the parent's scroll range. It also hooks the child's
 * SizeChanged and Disposed events. RemoveChildControl takes out every child of a given type and
 * pulls the rest up. The SizeChanged handler restacks the controls below a resized child, and the
 * Disposed handler unhooks both events again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    public class TabUtil
    {
        #region Private and internal fields

        /// <summary>
        /// The vertical margin between two controls inside a panel...
        /// </summary>
        private static int VERTICAL_MARGIN_BETWEEN_CONTROLS = 5;

        /// <summary>
        /// The container control that must be always filling height.
        /// </summary>
        public static Control _fillHeightControl = null;
        public static volatile bool _isResizing = false;

        #endregion

        #region Methods

        /// <summary>
        /// Adds the child without fill-height sizing; the scroll range then uses the child's actual
        /// height.
        /// </summary>
        public static void AddChildControl(ScrollableControl parentControl, Control childControl, int position)
        {
            AddChildControl(parentControl, childControl, position, false);
        }

        /// <summary>
        /// Adds a control in a parent.
        /// </summary>
        /// <param name="parentControl">Parent control.</param>
        /// <param name="childControl">Child control.</param>
        /// <param name="position">Position.</param>
        /// <param name="fillHeight">Indicates if control should fill Hieght.</param>
        public static void AddChildControl(ScrollableControl parentControl, Control childControl, int position, bool fillHeight)
        {
            try
            {
                // Layout stays suspended while the child is placed and its siblings are shifted,
                // and it is resumed on both the success and the error path.
                parentControl.SuspendLayout();

                //set offset for the first control.
                int controlOffset = VERTICAL_MARGIN_BETWEEN_CONTROLS;
                int sum = 0;

                // Siblings are sorted by Y, not by collection order, so position counts from the
                // top of the panel as shown.
                if (parentControl.Controls.Count > 0)
                {
                    //order child controls by their vertical position.
                    List<Control> orderedControls = parentControl.Controls.GetEnumerator().GetListFromEnumerator<Control>()
                        .OrderBy(cont => cont.Location.Y).ToList();
                    
                    //add child control to the parent
                    position = position <= orderedControls.Count ? position : orderedControls.Count;
                    
                    if (position > 0)
                    {
                        // The new top is the bottom of the control just above the slot plus the
                        // margin. For example, if the sorted bottoms are 40 and 90, position 1
                        // gives a top of 45.
                        controlOffset += orderedControls[position - 1].Bottom;
                    }

                    if (orderedControls.Count > 0)
                    {
                        // sum is the bottom of the lowest control before any shift, used as the
                        // content height in the scroll range below.
                        sum = orderedControls[orderedControls.Count - 1].Bottom;
                    }
                }

                //set the child control position.
                childControl.Location = new System.Drawing.Point(4, controlOffset);

                //Add the child control to the parent.
                parentControl.Controls.Add(childControl);

                //shift the position of the other child controls down.
                foreach (Control childControlTemp in parentControl.Controls)
                {
                    if (childControlTemp != childControl)
                    {
                        // Every sibling at or below the new top moves down by the child's height
                        // plus the margin. With a 30-pixel child at 45, a sibling at 45 moves to
                        // 80.
                        if (childControlTemp.Location.Y >= controlOffset)
                        {
                            childControlTemp.Top += childControl.Height + VERTICAL_MARGIN_BETWEEN_CONTROLS;
                        }
                    }
                }

                //adjust parent's auto scroll range.
                int parentAutoScrollMinHeight = 0; 
                // In fill-height mode the child counts with its MinimumSize height, since its real
                // height is expected to change. The parent's top and bottom margins are added as
                // well.
                int parentAutoScrollMinHeightTemp = sum + (fillHeight ? childControl.MinimumSize.Height : childControl.Height) + VERTICAL_MARGIN_BETWEEN_CONTROLS + parentControl.Margin.Top + parentControl.Margin.Bottom;

                // The scroll minimum stays 0 unless the content is taller than the parent, so a
                // panel that fits shows no scroll range.
                if (parentAutoScrollMinHeightTemp > parentControl.Height)
                {
                    parentAutoScrollMinHeight = parentAutoScrollMinHeightTemp;
                }

                // AutoScrollMinSize is assigned only when the height actually changes.
                if (parentControl.AutoScrollMinSize.Height != parentAutoScrollMinHeight)
                {
                    parentControl.AutoScrollMinSize = new System.Drawing.Size(0, parentAutoScrollMinHeight);
                }

                parentControl.ResumeLayout();

                //subscribe child control size events.
                childControl.SizeChanged += new EventHandler(control_SizeChanged);
                childControl.Disposed += new EventHandler(control_Disposed);

            }
            catch (Exception ex)
            {
                parentControl.ResumeLayout();
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Removes and disposes every child whose exact runtime type equals childControlType;
        /// subclasses of that type are kept.
        /// </summary>
        public static void RemoveChildControl(ScrollableControl parentControl, Type childControlType)
        {
            try
            {
                int ControlHeightTemp = 0;
                int childControlOffset = 0;

                parentControl.SuspendLayout();

                if (parentControl.Controls.Count > 0)
                {
                    List<Control> orderedControls = parentControl.Controls.GetEnumerator().GetListFromEnumerator<Control>()
                        .OrderBy(cont => cont.Location.Y).ToList();

                    // childControlOffset advances only past controls that stay. After a removal
                    // the next control slides into the same index, so adjacent matches are all
                    // found.
                    while (childControlOffset < orderedControls.Count)
                    {
                        Control currentControl = orderedControls[childControlOffset];

                        if (currentControl.GetType() == childControlType)
                        {
                            ControlHeightTemp = currentControl.Height + VERTICAL_MARGIN_BETWEEN_CONTROLS;

                            parentControl.Controls.Remove(currentControl);
                            orderedControls.RemoveAt(childControlOffset);
                            // Disposing the child raises its Disposed event, which unhooks the
                            // SizeChanged handler added by AddChildControl.
                            currentControl.Dispose();

                            //shift up the following child controls.
                            for (int childControlIndex = childControlOffset; childControlIndex < orderedControls.Count; childControlIndex++)
                            {
                                Control childControlTemp = orderedControls[childControlIndex];
                                // Following controls move up by the removed height plus the
                                // margin, but never above Y 5. For example, a 30-pixel removal
                                // moves a control at Y 80 to 45 and one at Y 38 to 5.
                                childControlTemp.Location = new System.Drawing.Point(childControlTemp.Location.X, childControlTemp.Location.Y - ControlHeightTemp > VERTICAL_MARGIN_BETWEEN_CONTROLS ? childControlTemp.Location.Y - ControlHeightTemp : VERTICAL_MARGIN_BETWEEN_CONTROLS);
                            }
                        }
                        else
                        {
                            childControlOffset++;
                        }
                        
                    }
                }

                parentControl.ResumeLayout();
            }
            catch(Exception ex)
            {
                parentControl.ResumeLayout();
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Privates and internal methods

        /// <summary>
        /// Unhooks both handlers so a disposed child is no longer tracked. Removing a new delegate
        /// that wraps the same static method matches the one that was added. Errors here are
        /// ignored.
        /// </summary>
        private static void control_Disposed(object sender, EventArgs e)
        {
            try
            {
                Control childControl = sender as Control;

                if (childControl != null)
                {
                    childControl.SizeChanged -= new EventHandler(control_SizeChanged);
                    childControl.Disposed -= new EventHandler(control_Disposed);
                }

            }
            catch
            {
                //nothing to do.
            }
        }

        /// <summary>
        /// Restacks the siblings below a resized child so each one starts 5 pixels below the bottom
        /// of the control above it.
        /// </summary>
        private static void control_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                Control childControl = sender as Control;

                // A child with no parent has no siblings to restack.
                if (childControl != null && childControl.Parent != null)
                {
                    Control parentControl = childControl.Parent;

                    parentControl.SuspendLayout();
                    
                    //order child controls by their vertical position.
                    List<Control> orderedControls = parentControl.Controls.GetEnumerator().GetListFromEnumerator<Control>()
                        .OrderBy(cont => cont.Location.Y).ToList();

                    // Only controls after the resized one in Y order are moved; those above it
                    // keep their positions.
                    int controlOffsetTemp = orderedControls.IndexOf(childControl);

                    //shift the position of the other child controls down.
                    int controlOffset = childControl.Location.Y + childControl.Height + VERTICAL_MARGIN_BETWEEN_CONTROLS;

                    for (int childControlIndex = controlOffsetTemp + 1; childControlIndex < orderedControls.Count; childControlIndex++)
                    {
                        Control otherChildControl = orderedControls[childControlIndex];

                        if (otherChildControl.Location.Y != controlOffset)
                        {
                            // Top is assigned only when the position differs, which avoids
                            // needless moves.
                            otherChildControl.Top = controlOffset;
                        }

                        controlOffset = otherChildControl.Location.Y + otherChildControl.Height + VERTICAL_MARGIN_BETWEEN_CONTROLS;
                    }

                    parentControl.ResumeLayout();
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion
    }

}
