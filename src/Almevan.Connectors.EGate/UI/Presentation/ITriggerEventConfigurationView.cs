/*
 * View contract showing a trigger event configuration model, with finish and cancel click events
 * and a method that closes it.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation {
    public interface ITriggerEventConfigurationView : IBaseView {

        event EventHandler<EventArgs> Finish_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        TriggerEventConfigurationModel TriggerEventConfigurations {
            get;
            set;
        }

        void CloseTriggerEventConfiguration();

    }
}
