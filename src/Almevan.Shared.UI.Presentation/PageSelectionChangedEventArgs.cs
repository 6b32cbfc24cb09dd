/*
 * Event data pairing the current page index with the new one; both have public setters, so they
 * can be changed after construction.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class PageSelectionChangedEventArgs : EventArgs
    {
        #region Constructor

        public PageSelectionChangedEventArgs(int currentPage, int newPage)
        {
            CurrentPage = currentPage;
            NewPage = newPage;
        }

        #endregion

        #region Properties

        public int CurrentPage { get; set; }
        public int NewPage { get; set; }
       
        #endregion
    }
}
