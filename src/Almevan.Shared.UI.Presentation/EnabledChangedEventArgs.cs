/*
 * Event data reporting an enabled state; Enabled has a public setter, so a handler can change the
 * value after construction.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class EnabledChangedEventArgs : EventArgs
    {
        #region Constructors
        
        public EnabledChangedEventArgs(bool enabled)
        {
            Enabled = enabled;
        }
        
        #endregion

        #region Properties

        public bool Enabled { get; set; }

        #endregion
    }
}
