/*
 * Wraps one message definition (a trigger event) from one side of a message comparison as a
 * display row, and keeps such rows in a BindingList. Each TriggerEventComparisonEntry holds one
 * MessageDefinition that is either MessageDefinition1 (left) or MessageDefinition2 (right) of a
 * shared MessageDifference, and finds the opposite side by reference equality. A row can copy its
 * definition to an empty opposite side, edit one attribute and recheck it, or copy one attribute
 * across.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The display properties return an empty string when the row has no message definition.
    /// </summary>
    public class TriggerEventComparisonEntry : BaseComparisonEntry
    {
        private MessageDefinition _messageDefinition;

        public TriggerEventComparisonEntry(MessageDefinition messageDefinition, MessageDifference messageDifference)
        {
            _messageDefinition = messageDefinition;
            MessageDifference = messageDifference;
        }

        public MessageDifference MessageDifference { get; set; }

        public string TriggerEvent
        {
            get { return _messageDefinition == null ? string.Empty : _messageDefinition.TriggerEvent; }
        }

        public string MsgStructID
        {
            get { return _messageDefinition == null ? string.Empty : _messageDefinition.MsgStructID; }
        }

        public string EventDesc
        {
            get { return _messageDefinition == null ? string.Empty : _messageDefinition.EventDesc; }
        }

        public string Description
        {
            get { return _messageDefinition == null ? string.Empty : _messageDefinition.Description; }
        }

        /// <summary>
        /// Trigger event rows carry no custom property values, so this is null in every case.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> CustomPropertyValues
        {
            get { return null; }
        }

        /// <summary>
        /// True only when a difference exists and at least one recorded difference concerns
        /// presence on just one side.
        /// </summary>
        public bool IsPresenceDifference
        {
            get { return MessageDifference != null && MessageDifference.DifferenceExists && MessageDifference.Differences.Any(p => p.Attribute == DifferenceAttributeType.PresenceInReference || p.Attribute == DifferenceAttributeType.PresenceInCompared); }
        }

        /// <summary>
        /// Returns false when either the specification or this row's definition is null. Otherwise
        /// the specification decides.
        /// </summary>
        public bool ContainsMissingSegment(SpecificationDefinition specificationDefinition)
        {
            if (specificationDefinition == null || _messageDefinition == null)
            {
                return false;
            }

            return specificationDefinition.ContainsMissingSegment(_messageDefinition);
        }

        /// <summary>
        /// Sets the given row's definition to the counterpart of this row's definition, or leaves
        /// it as it was if this definition matches neither side. MessageDifference must be set
        /// here, because it is read without a check.
        /// </summary>
        public void TransferTriggerEvent(TriggerEventComparisonEntry triggerEventComparisonEntry)
        {
            if (triggerEventComparisonEntry != null)
            {
                triggerEventComparisonEntry._messageDefinition = _messageDefinition == MessageDifference.MessageDefinition1 ? MessageDifference.MessageDefinition2 : _messageDefinition == MessageDifference.MessageDefinition2 ? MessageDifference.MessageDefinition1 : triggerEventComparisonEntry._messageDefinition;
            }
        }

        /// <summary>
        /// Copies this row's definition to the opposite side only when that side is empty and the
        /// specification has no table whose id equals the difference's MsgStructID. Otherwise
        /// nothing is added.
        /// </summary>
        public void AddTriggerEvent(SpecificationDefinition specificationDefinition, SpecificationDefinition sourceSpecificationDefinition)
        {
            if (MessageDifference != null)
            {
                // If the message definition is on the left of the trigger event comparison
                if (_messageDefinition == MessageDifference.MessageDefinition1)
                {
                    // If the message definition does not exist on the right of the trigger event comparison and the table does not exist
                    if (MessageDifference.MessageDefinition2 == null && !specificationDefinition.ContainsTable(MessageDifference.MsgStructID))
                    {
                        // The copy is stored on the difference before it is added to the
                        // specification, so both sides of the difference now refer to definitions.
                        // sourceSpecificationDefinition is passed on to AddMessage.
                        MessageDifference.MessageDefinition2 = new MessageDefinition(MessageDifference.MessageDefinition1);
                        specificationDefinition.AddMessage(MessageDifference.MessageDefinition2, sourceSpecificationDefinition);
                    }
                }
                // Else if the message definition is on the right of the trigger event comparison
                else if (_messageDefinition == MessageDifference.MessageDefinition2)
                {
                    // If the message definition does not exist on the left of the trigger event comparison and the table does not exist
                    if (MessageDifference.MessageDefinition1 == null && !specificationDefinition.ContainsTable(MessageDifference.MsgStructID))
                    {
                        MessageDifference.MessageDefinition1 = new MessageDefinition(MessageDifference.MessageDefinition2);
                        specificationDefinition.AddMessage(MessageDifference.MessageDefinition1, sourceSpecificationDefinition);
                    }
                }
            }
        }

        /// <summary>
        /// Writes value into one attribute and then compares only that attribute with the opposite
        /// definition, which is MessageDefinition2 if this is MessageDefinition1 and
        /// MessageDefinition1 otherwise. Returns true when they now match. Returns false when the
        /// row has no definition.
        /// </summary>
        public bool ModifyMessageDefinition(DifferenceAttributeType attribute, string value, bool ignoreCase, bool useFuzzyMatch)
        {
            if (_messageDefinition != null)
            {
                _messageDefinition.Change(attribute, value);
                var messageDefinitionTemp = MessageDifference != null ? MessageDifference.MessageDefinition1 == _messageDefinition ? MessageDifference.MessageDefinition2 : MessageDifference.MessageDefinition1 : null;
                return !_messageDefinition.Compare(messageDefinitionTemp, new HashSet<DifferenceAttributeType> { attribute }, ignoreCase, useFuzzyMatch).Any();
            }

            return false;
        }

        /// <summary>
        /// Copies one attribute from the left definition into the right one. It does nothing unless
        /// both definitions exist.
        /// </summary>
        public void ModifyMessageDefinitionLeftToRight(DifferenceAttributeType attribute)
        {
            if (MessageDifference != null && MessageDifference.MessageDefinition1 != null && MessageDifference.MessageDefinition2 != null)
            {
                MessageDifference.MessageDefinition2.Change(attribute, MessageDifference.MessageDefinition1);
            }
        }

        /// <summary>
        /// Mirror of the left-to-right copy, overwriting the left definition from the right one.
        /// </summary>
        public void ModifyMessageDefinitionRightLeft(DifferenceAttributeType attribute)
        {
            if (MessageDifference != null && MessageDifference.MessageDefinition1 != null && MessageDifference.MessageDefinition2 != null)
            {
                MessageDifference.MessageDefinition1.Change(attribute, MessageDifference.MessageDefinition2);
            }
        }
    }

    /// <summary>
    /// Owns the bindable list of trigger event rows. Dispose empties the list and swallows any
    /// exception.
    /// </summary>
    public class TriggerEventComparisonCollection : IDisposable
    {
        public TriggerEventComparisonCollection()
        {
            TriggerEventComparisonEntries = new BindingList<TriggerEventComparisonEntry>();
        }

        public BindingList<TriggerEventComparisonEntry> TriggerEventComparisonEntries { get; private set; }

        public void Dispose()
        {
            try
            {
                TriggerEventComparisonEntries.Clear();
            }
            catch (Exception ex)
            { }
        }
    }
}
