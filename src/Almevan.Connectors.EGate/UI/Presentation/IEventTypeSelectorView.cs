/*
 * View contract for choosing event types from an EventTypeModel, with import and cancel click
 * events and a method that closes it.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation {
    public interface IEventTypeSelectorView : IBaseView {

        event EventHandler<EventArgs> Import_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        EventTypeModel EventTypes {
            get;
            set;
        }

        /// <summary>
        /// Read-only here, so callers can read the chosen entries but not assign them.
        /// </summary>
        List<EventTypeEntryModel> SelectedEventTypes {
            get;
        }

        void CloseEventTypeSelector();

    }
}
