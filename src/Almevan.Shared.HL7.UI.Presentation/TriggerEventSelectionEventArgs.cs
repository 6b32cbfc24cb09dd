/*
 * Event data carrying a selected trigger event's MessageDefinition together with a
 * SpecificationDefinition for handlers of trigger event selection; the parameterless constructor
 * leaves both null until a caller assigns them.
 */
using System;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class TriggerEventSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public TriggerEventSelectionEventArgs()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TriggerEventSelectionEventArgs(MessageDefinition triggerEvent, SpecificationDefinition specificationDefinition)
        {
            TriggerEvent = triggerEvent;
            SpecificationDefinition = specificationDefinition;
        }

        public MessageDefinition TriggerEvent { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }
    }
}
