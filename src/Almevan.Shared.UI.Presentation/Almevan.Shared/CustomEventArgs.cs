/*
 * Two event-argument classes that each carry one enum value given to the constructor; the private
 * setters keep handlers from changing it afterwards.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared
{
    public class NewScenarioTypeEventArgs : EventArgs
    {
        public NewScenarioTypeEventArgs(NewScenarioType newScenarioType)
        {
            NewScenarioType = newScenarioType;
        }

        public NewScenarioType NewScenarioType { get; private set; }
    }

    public class DestinationEventArgs : EventArgs
    {
        public DestinationEventArgs(DestinationType destinationType)
        {
            DestinationType = destinationType;
        }

        public DestinationType DestinationType { get; private set; }
    }
}
