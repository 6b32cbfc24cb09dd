/*
 * Event data holding one boolean, IsChecked, set only through the constructor so every handler
 * reads the same value.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{

    public class CheckAllClickedEventArgs : EventArgs
    {
        #region Constructor

        public CheckAllClickedEventArgs(bool isChecked)
        {
            IsChecked = isChecked;
        }

        #endregion

        #region Properties

        public bool IsChecked { get; private set; }

        #endregion
    }

}
