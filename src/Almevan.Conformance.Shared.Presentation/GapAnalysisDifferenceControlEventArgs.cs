/*
 * Event arguments let the gap-analysis difference control report per-grid changes. These are a
 * move of the current row from an old to a new index, a scroll to a new value along a Windows
 * Forms scroll orientation, and a new width and height of a split panel. Each names the grid type
 * it concerns, so a listener can tell which grid raised it.
 */
using System;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisDifferenceControlCurrentRowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Leaves GridType at its enum default and both indexes at 0 until a sender assigns them.
        /// </summary>
        public GapAnalysisDifferenceControlCurrentRowChangedEventArgs()
        {
        }

        public GapAnalysisDifferenceControlCurrentRowChangedEventArgs(GapAnalysisDifferenceGridType gridType, int oldRowIndex, int newRowIndex)
        {
            GridType = gridType;
            OldRowIndex = oldRowIndex;
            NewRowIndex = newRowIndex;
        }

        public GapAnalysisDifferenceGridType GridType { get; set; }

        public int OldRowIndex { get; set; }

        public int NewRowIndex { get; set; }
    }

    public class GapAnalysisDifferenceControlScrollEventArgs : EventArgs
    {
        public GapAnalysisDifferenceControlScrollEventArgs(GapAnalysisDifferenceGridType gridType, ScrollOrientation orientation, int newValue)
        {
            GapAnalysisDifferenceGridType = gridType;
            ScrollOrientation = orientation;
            NewValue = newValue;
        }

        /// <summary>
        /// Named after its type, unlike the GridType property on the other two classes in this
        /// file.
        /// </summary>
        public GapAnalysisDifferenceGridType GapAnalysisDifferenceGridType { get; set; }

        public ScrollOrientation ScrollOrientation { get; set; }

        public int NewValue { get; set; }
    }

    public class GapAnalysisDifferenceControlSplitPanelSizeChanged : EventArgs
    {
        public GapAnalysisDifferenceControlSplitPanelSizeChanged()
        {
        }

        public GapAnalysisDifferenceControlSplitPanelSizeChanged(GapAnalysisDifferenceGridType gridType, int width, int height)
        {
            GridType = gridType;
            Width = width;
            Height = height;
        }

        public GapAnalysisDifferenceGridType GridType { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
