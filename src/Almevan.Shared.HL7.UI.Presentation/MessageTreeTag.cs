/*
 * Presents a MessageDefinition as editable properties for a message tree, passing each read and
 * write through to that definition. With no definition attached, getters return empty strings or
 * false and setters do nothing. Name, MsgStructID, MsgType and EventType are linked: the display
 * name joins the structure ID and event description, and setting the name or the structure ID
 * splits the text and updates the parts beneath it.
 */
using System;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Container for message properties
    /// </summary>
    public class MessageTreeTag
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MessageTreeTag()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="messageDefinition">HL7 message definition</param>
        public MessageTreeTag(MessageDefinition messageDefinition)
        {
            MessageDefinition = messageDefinition;
        }

        /// <summary>
        /// HL7 message reference
        /// </summary>
        public MessageDefinition MessageDefinition { get; set; }

        /// <summary>
        /// Message name
        /// </summary>
        public string Name
        {
            // For example MsgStructID "ADT_A01" and EventDesc "Admit" give "ADT_A01 - Admit"; with
            // an empty structure ID only the description is shown.
            get { return (!string.IsNullOrEmpty(MsgStructID) ? MsgStructID + " - " : string.Empty) + EventDesc; }
            set
            {
                // Null or empty input is ignored. Text before the first '-' becomes MsgStructID
                // and everything after it, leading spaces trimmed, becomes EventDesc, so later
                // hyphens stay in the description; an empty part keeps the current value. For
                // example "ADT_A01 - Admit - test" sets MsgStructID "ADT_A01", and through it
                // MsgType "ADT" and EventType "A01", plus EventDesc "Admit - test".
                if (!string.IsNullOrEmpty(value))
                {
                    string[] splittedName = value.Split(new[] { '-' });
                    if (splittedName.Length > 1)
                    {
                        MsgStructID = !string.IsNullOrEmpty(splittedName[0].Trim()) ? splittedName[0].Trim() : MsgStructID;

                        int i = value.IndexOf('-');
                        EventDesc = !string.IsNullOrEmpty(value.Substring(i + 1, value.Length - i - 1).TrimStart())
                            ? value.Substring(i + 1, value.Length - i - 1).TrimStart()
                            : EventDesc;
                    }
                    else
                    {
                        // Without a '-' the whole trimmed text is the structure ID and the event
                        // description is cleared.
                        MsgStructID = !string.IsNullOrEmpty(splittedName[0].Trim()) ? splittedName[0].Trim() : MsgStructID;
                        EventDesc = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Multi part message structure ID
        /// </summary>
        public string MsgStructID
        {
            get
            {
                if (MessageDefinition != null)
                {
                    // An empty stored structure ID is derived from MsgType and EventType and
                    // written back into the definition, so reading this property can change the
                    // definition; MsgType "ADT" and EventType "A01" give "ADT_A01", while an empty
                    // MsgType gives just the event type.
                    if (string.IsNullOrEmpty(MessageDefinition.MsgStructID))
                    {
                        MessageDefinition.MsgStructID = (!string.IsNullOrEmpty(MsgType) ? MsgType + "_" : string.Empty) + EventType;
                    }

                    return MessageDefinition.MsgStructID;
                }

                return string.Empty;
            }
            set
            {
                // Null is stored as empty. The full value is stored, then split on '_': the first
                // part becomes MsgType and the second EventType, so "ADT_A01_X" is kept as the ID
                // but sets only "ADT" and "A01"; without '_' the event type is cleared.
                value = value ?? string.Empty;

                if (MessageDefinition != null)
                {
                    MessageDefinition.MsgStructID = value;

                    string[] splittedMsgStructID = value.Split(new[] { '_' });
                    if (splittedMsgStructID.Length > 1)
                    {
                        MsgType = splittedMsgStructID[0];
                        EventType = splittedMsgStructID[1];
                    }
                    else
                    {
                        MsgType = splittedMsgStructID[0];
                        EventType = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Is the message a response
        /// </summary>
        public bool IsResponse
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return false;
                }

                return MessageDefinition.IsResponse;
            }
            set
            {
                // Changing the response flag also clears the definition's Response reference.
                if (MessageDefinition != null)
                {
                    MessageDefinition.IsResponse = value;
                    MessageDefinition.Response = null;
                }
            }
        }

        /// <summary>
        /// Trigger event reference
        /// </summary>
        public string TriggerEvent
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return string.Empty;
                }

                return MessageDefinition.TriggerEvent;
            }
            set
            {
                if (MessageDefinition != null)
                {
                    MessageDefinition.TriggerEvent = value;
                }
            }
        }

        /// <summary>
        /// Response message reference
        /// </summary>
        public string Response
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return string.Empty;
                }
                return MessageDefinition.Response;
            }
            set
            {
                if (MessageDefinition != null)
                {
                    MessageDefinition.Response = value;
                }
            }
        }

        /// <summary>
        /// HL7 message type
        /// </summary>
        public string MsgType
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return string.Empty;
                }
                return MessageDefinition.MsgType;
            }
            set
            {
                if (MessageDefinition != null)
                {
                    MessageDefinition.MsgType = value;
                }
            }
        }

        /// <summary>
        /// HL7 event type
        /// </summary>
        public string EventType
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return string.Empty;
                }
                return MessageDefinition.EventType;
            }
            set
            {
                if (MessageDefinition != null)
                {
                    MessageDefinition.EventType = value;
                }
            }
        }

        /// <summary>
        /// Event description
        /// </summary>
        public string EventDesc
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return string.Empty;
                }
                return MessageDefinition.EventDesc;
            }
            set
            {
                if (MessageDefinition != null)
                {
                    MessageDefinition.EventDesc = value;
                }
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return string.Empty;
                }
                return MessageDefinition.Description;
            }
            set
            {
                if (MessageDefinition != null)
                {
                    MessageDefinition.Description = value;
                }
            }
        }

        /// <summary>
        /// Is there a reference segment in the message definition
        /// </summary>
        public bool IsFirstSegmentDefined
        {
            get
            {
                if (MessageDefinition == null)
                {
                    return false;
                }
                return MessageDefinition.ContainsSegmentReference;
            }
        }
    }
}
