/*
 * Adds a Raise extension that invokes an EventHandler only when it has subscribers.
 */
using System;

namespace Almevan.Shared.UI
{
    public static class EventHandlerExtension
    {
        #region Extension Methods

        public static void Raise(this EventHandler handler, object sender, EventArgs e)
        {
            // Without subscribers the delegate is null, and invoking it directly would throw
            // NullReferenceException.
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        #endregion
    }
}
