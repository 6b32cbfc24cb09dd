/*
 * Event data with one flag, OptionChanged, fixed at construction and read-only for handlers.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{

    public class OptionClosedEventArgs : EventArgs
    {
        #region Constructor

        public OptionClosedEventArgs(bool optionChanged)
        {
            OptionChanged = optionChanged;
        }

        #endregion

        #region Properties

        public bool OptionChanged { get; private set; }

        #endregion
    }

}
