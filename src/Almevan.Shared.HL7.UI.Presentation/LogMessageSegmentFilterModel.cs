/*
 * Holds the state of a filter over logged HL7 messages and segments, in two parallel families:
 * parsed messages with message/segment pairs, and message pointers with segment pointer pairs.
 * Each family has a full list, plus dictionaries keyed by name for everything available and for
 * what is selected. Read-only properties rebuild the selected results from those collections on
 * every read. A message passes the filter only when its own key and at least one of its segment
 * names are both selected, and the specification definition supplies descriptions for message
 * names.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class LogMessageSegmentFilterModel
    {
        public LogMessageSegmentFilterModel() { }

        /// <summary>
        /// Shallow copy: every property receives the same list, dictionary and definition instances
        /// as copy, so a change to a collection through either model is seen by both. A null copy
        /// leaves every property null, as the parameterless constructor does.
        /// </summary>
        public LogMessageSegmentFilterModel(LogMessageSegmentFilterModel copy)
        {
            if (copy != null)
            {
                MessageList = copy.MessageList;
                Messages = copy.Messages;
                SelectedMessages = copy.SelectedMessages;
                Segments = copy.Segments;
                SelectedSegments = copy.SelectedSegments;
                MessagePointerList = copy.MessagePointerList;
                MessagePointers = copy.MessagePointers;
                SelectedMessagePointers = copy.SelectedMessagePointers;
                SegmentPointers = copy.SegmentPointers;
                SelectedSegmentPointers = copy.SelectedSegmentPointers;
                SpecificationDefinition = copy.SpecificationDefinition;
            }
        }

        public List<Message.Message> MessageList { get; set; }
        public Dictionary<string, List<Message.Message>> Messages { get; set; }
        public Dictionary<string, List<Message.Message>> SelectedMessages { get; set; }
        public Dictionary<string, List<MessageSegmentPair>> Segments { get; set; }
        public Dictionary<string, List<MessageSegmentPair>> SelectedSegments { get; set; }
        public List<MessagePointer> MessagePointerList { get; set; }
        public Dictionary<string, List<MessagePointer>> MessagePointers { get; set; }
        public Dictionary<string, List<MessagePointer>> SelectedMessagePointers { get; set; }
        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointers { get; set; }
        public Dictionary<string, List<MessageSegmentPointerPair>> SelectedSegmentPointers { get; set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Rebuilt on each read, in MessageList order. Example: messages with MsgStructID ADT_A01
        /// (segments MSH, PID) and ORU_R01 (MSH, OBX), with SelectedMessages keyed by ADT_A01 and
        /// SelectedSegments keyed by PID, yield only the ADT_A01 message.
        /// </summary>
        public List<Message.Message> SelectedMessagesList
        {
            get
            {
                var selectedPairs = new List<Message.Message>();
                if (SelectedMessages != null && MessageList != null && MessageList.Count > 0)
                {
                    foreach (var message in MessageList)
                    {
                        if (SelectedMessages.ContainsKey(message.MsgStructID))
                        {
                            if (message.Segments != null)
                            {
                                foreach (var segment in message.Segments)
                                {
                                    if (SelectedSegments.ContainsKey(segment.Name))
                                    {
                                        selectedPairs.Add(message);
                                        // Stops at the first matching segment, so a message is
                                        // added once however many of its segments are selected.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return selectedPairs;
            }
        }

        /// <summary>
        /// Flattens every list held in SelectedSegments into one list, in the dictionary's
        /// enumeration order; a pair listed under two keys appears twice. A null or empty
        /// dictionary gives a new empty list.
        /// </summary>
        public List<MessageSegmentPair> SelectedSegmentsList
        {
            get
            {
                return
                    SelectedSegments != null && SelectedSegments.Count > 0
                        ? SelectedSegments.SelectMany(sList => sList.Value, (sList, s) => s).ToList()
                        : new List<MessageSegmentPair>();
            }
        }

        /// <summary>
        /// Same rule as SelectedMessagesList on the pointer side: a pointer is kept when its Name
        /// is a key of SelectedMessagePointers and at least one of its segment pointers has a Name
        /// that is a key of SelectedSegmentPointers.
        /// </summary>
        public List<MessagePointer> SelectedMessagePointersList
        {
            get
            {
                var selectedPairs = new List<MessagePointer>();
                if (SelectedMessagePointers != null && MessagePointerList != null && MessagePointerList.Count > 0)
                {
                    foreach (var message in MessagePointerList)
                    {
                        if (SelectedMessagePointers.ContainsKey(message.Name))
                        {
                            if (message.SegmentPointers != null)
                            {
                                foreach (var segment in message.SegmentPointers)
                                {
                                    if (SelectedSegmentPointers.ContainsKey(segment.Name))
                                    {
                                        selectedPairs.Add(message);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                return selectedPairs;
            }
        }

        public List<MessageSegmentPointerPair> SelectedSegmentPointersList
        {
            get
            {
                return
                    SelectedSegmentPointers != null && SelectedSegmentPointers.Count > 0
                        ? SelectedSegmentPointers.SelectMany(sList => sList.Value, (sList, s) => s).ToList()
                        : new List<MessageSegmentPointerPair>();
            }
        }

        /// <summary>
        /// Returns the EventDesc of the specification's definition for messageName, or an empty
        /// string when the name is null or empty, no specification is set, or GetMessage finds no
        /// definition.
        /// </summary>
        public string GetMessageDescription(string messageName)
        {
            var description = string.Empty;

            if (!string.IsNullOrEmpty(messageName))
            {
                if (SpecificationDefinition != null)
                {
                    var messageDefinition = SpecificationDefinition.GetMessage(messageName);
                    if (messageDefinition != null)
                    {
                        description = messageDefinition.EventDesc;
                    }
                }
            }
            return description;
        }
    }
}
