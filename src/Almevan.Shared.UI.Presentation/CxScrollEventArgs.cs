/*
 * Carries a scrollbar orientation and a position to scroll event handlers. The one-argument
 * constructor defaults the orientation to vertical, and neither value can be changed once the
 * object is constructed.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class CxScrollEventArgs : EventArgs
    {
        /// <summary>
        /// Delegates to the two-argument constructor, so new CxScrollEventArgs(40) yields
        /// ScrollOrientation Vertical and Position 40.
        /// </summary>
        public CxScrollEventArgs(int position)
            : this(ScrollBarType.Vertical, position)
        {
            
        }

        public CxScrollEventArgs(ScrollBarType scrollOrientation, int position)
        {
            ScrollOrientation = scrollOrientation;
            Position = position;
        }

        public int Position { get; private set; }
        public ScrollBarType ScrollOrientation { get; private set; }
    }
}
