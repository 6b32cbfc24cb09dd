using System;
using System.Collections;

namespace Almevan.Shared
{
    /// <summary>
    /// Raised by a CxBindingList before and after items are added or removed.
    /// </summary>
    public class ListChangingEventArgs : EventArgs
    {
        #region Constructors

        public ListChangingEventArgs(ListChangingType type, IList changingItems)
        {
            Type = type;
            ChangingItems = changingItems;
        }

        #endregion

        #region Properties

        public ListChangingType Type { get; private set; }

        /// <summary>
        /// The items added or removed.
        /// </summary>
        public IList ChangingItems { get; private set; }

        #endregion
    }
}
