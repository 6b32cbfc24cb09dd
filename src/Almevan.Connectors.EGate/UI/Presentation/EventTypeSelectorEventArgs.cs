/*
 * Carries the event types chosen in the event type selector.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class EventTypeSelectorEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Leaves SelectedEventTypes null until it is set.
        /// </summary>
        public EventTypeSelectorEventArgs()
        {
        }

        public EventTypeSelectorEventArgs(List<EventTypeEntryModel> selectedEventTypes)
        {
            // Stores the caller's list itself, so later changes to that list show through.
            SelectedEventTypes = selectedEventTypes;
        }

        #endregion

        #region Properties

        public List<EventTypeEntryModel> SelectedEventTypes { get; set; }

        #endregion
    }
}
