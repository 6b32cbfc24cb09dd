/*
 * Carries the specification, the selected trigger event and the message generated from it, as an
 * object and as text, to the handlers of a message selection; the constructor is the only place
 * that sets these values.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Event arguments of a message generated from the trigger event selected by the user.
    /// </summary>
    public class SelectMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Stores each argument as given, with no checks, so the text and the message object agree
        /// only if the caller passes matching values.
        /// </summary>
        public SelectMessageEventArgs(SpecificationDefinition specificationDefinition, MessageDefinition triggerEvent, Message.Message generatedMessage, string generatedMessageText)
        {
            SpecificationDefinition = specificationDefinition;
            TriggerEvent = triggerEvent;
            GeneratedMessage = generatedMessage;
            GeneratedMessageText = generatedMessageText;
        }

        public SpecificationDefinition SpecificationDefinition { get; private set; }

        public MessageDefinition TriggerEvent { get; private set; }

        public Message.Message GeneratedMessage { get; private set; }

        public string GeneratedMessageText { get; private set; }
    }
}
