/*
 * Carries the reverse-engineering model with an event; the parameterless constructor leaves it
 * null for the sender to set.
 */
using System;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ReverseEngineeringEventArgs : EventArgs
    {
        public ReverseEngineeringEventArgs() { }

        public ReverseEngineeringEventArgs(ReverseEngineeringModel reverseEngineering)
        {
            ReverseEngineering = reverseEngineering;
        }

        public ReverseEngineeringModel ReverseEngineering { get; set; }
    }
}
