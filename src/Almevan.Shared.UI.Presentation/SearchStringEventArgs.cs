/*
 * Event data holding one search string, set by the constructor and read-only afterwards; it may be
 * null or empty as passed.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class SearchStringEventArgs : EventArgs
    {
        #region Properties

        public string SearchValue { get; private set; }

        #endregion

        #region Constructor

        public SearchStringEventArgs(string searchValue)
        {
            SearchValue = searchValue;
        }

        #endregion
    }
}
