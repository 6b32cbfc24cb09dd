/*
 * Wraps a wheel delta; Direction reports Top for zero or positive values and Down for negative
 * ones, e.g. 5 gives Top and -5 gives Down.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class MouseWheelEventArgs : EventArgs
    {
        public MouseWheelEventArgs(int delta)
        {
            Delta = delta;
        }

        public MouseWheeelDirections Direction
        {
            get { return Delta >= 0 ? MouseWheeelDirections.Top : MouseWheeelDirections.Down; }
        }

        public int Delta { get; private set; }
    }
}
