/*
 * Event data carrying a BasicAdvancedMode value fixed at construction; the private setter keeps
 * handlers from altering it.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{

    public class BasicAdvancedModeSelectionChangedEventArgs : EventArgs
    {
        #region Constructor

        public BasicAdvancedModeSelectionChangedEventArgs(BasicAdvancedMode basicAdvancedMode)
        {
            BasicAdvancedMode = basicAdvancedMode;
        }

        #endregion

        #region Properties

        public BasicAdvancedMode BasicAdvancedMode { get; private set; }

        #endregion
    }

}
