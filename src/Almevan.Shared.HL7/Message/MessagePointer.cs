using System.Collections.Generic;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// This class represents a pointer to a HL7 message in a file.
    /// </summary>
    public class MessagePointer : IMessage
    {
        private List<SegmentPointer> _segmentPointers;
        public MessagePointer() : base()
        {
            this.FieldDelimiter = "|";
            this.ComponentDelimiter = "^";
            this.RepeatDelimiter = "~";
            this.EscapeDelimiter = "\\";
            this.SubComponentDelimiter = "&";
        }

        public MessagePointer(long startPosition, string endOfLineDelimiter, string messageBeginningDelimiter, string messageEndingDelimiter, string segmentEndingDelimiter, string fieldDelimiter, OpenSaveEntry openSourceEntry) : this()
        {
            this.StartPosition = startPosition;
            this.EndOfLineDelimiter = endOfLineDelimiter;
            this.MessageBeginningDelimiter = messageBeginningDelimiter;
            this.MessageEndingDelimiter = messageEndingDelimiter;
            this.SegmentEndingDelimiter = segmentEndingDelimiter;
            this.FieldDelimiter = fieldDelimiter;
            this.OpenSourceEntry = openSourceEntry;
        }

        public MessagePointer(Message message) : this()
        {
            if(message != null)
            {
                this.EndOfLineDelimiter = message.EndOfLineDelimiter;
                this.OpenSourceEntry = message.OpenSourceEntry;
                this.MSHSegment = message.MSHSegment;
                this.FieldDelimiter = message.FieldDelimiter;
                this.ComponentDelimiter = message.ComponentDelimiter;
                this.RepeatDelimiter = message.RepeatDelimiter;
                this.EscapeDelimiter = message.EscapeDelimiter;
                this.SubComponentDelimiter = message.SubComponentDelimiter;
                if (message.Segments != null)
                {
                    foreach (Segment segment in message.Segments)
                    {
                        this.SegmentPointers.Add(new SegmentPointer(this, segment));
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the position of the start of the message.
        /// </summary>
        public long StartPosition { get; set; }

        /// <summary>
        /// Gets or sets the position of the end of the message.
        /// </summary>
        public long EndPosition { get; set; }

        /// <summary>
        /// Gets or sets the end of line delimiter that is used in the source.
        /// </summary>
        public string EndOfLineDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the message beginning delimiter that is used in the source.
        /// </summary>
        public string MessageBeginningDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the message ending delimiter that is used in the source.
        /// </summary>
        public string MessageEndingDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the segment ending delimiter that is used in the source.
        /// </summary>
        public string SegmentEndingDelimiter { get; set; }

        /// <summary>
        /// Gets or sets the open source the message is originated from.
        /// </summary>
        public OpenSaveEntry OpenSourceEntry { get; set; }

        /// <summary>
        /// Gets or sets the Segment object from that represents the MSH segment of the message.
        /// </summary>
        public Segment MSHSegment { get; set; }

        /// <summary>
        /// Gets or Sets the field delimiter that is used in the source.
        /// </summary>
        public string FieldDelimiter { get; set; }

        /// <summary>
        /// Gets or Sets the component delimiter that is used in the source.
        /// </summary>
        public string ComponentDelimiter { get; set; }

        /// <summary>
        /// Gets or Sets the repeat delimiter that is used in the source.
        /// </summary>
        public string RepeatDelimiter { get; set; }

        /// <summary>
        /// Gets or Sets the escape delimiter that is used in the source.
        /// </summary>
        public string EscapeDelimiter { get; set; }

        /// <summary>
        /// Gets or Sets the subComponent delimiter that is used in the source.
        /// </summary>
        public string SubComponentDelimiter { get; set; }

        /// <summary>
        /// Gets an Encoding Character string is used in the parsing process of the 
        /// source. The Encoding Characters can be separated into:
        ///  - Component Delimiter
        ///  - Repetition Character
        ///  - Escape Character
        ///  - Sub-Component delimiter
        /// </summary>
        public string CharacterEncoding
        {
            get
            {
                return this.ComponentDelimiter + this.RepeatDelimiter + this.EscapeDelimiter + this.SubComponentDelimiter;
            }
        }

        public List<char> NonEscapeCharacters
        {
            get
            {
                return new List<char> { !string.IsNullOrEmpty(FieldDelimiter) ? FieldDelimiter[0] : '|', !string.IsNullOrEmpty(ComponentDelimiter) ? ComponentDelimiter[0] : '^', !string.IsNullOrEmpty(RepeatDelimiter) ? RepeatDelimiter[0] : '~', !string.IsNullOrEmpty(SubComponentDelimiter) ? SubComponentDelimiter[0] : '&' };
            }
        }

        /// <summary>
        /// Gets the segment pointers from the HL7 Message.
        /// </summary>
        public List<SegmentPointer> SegmentPointers
        {
            get
            {
                if (_segmentPointers == null)
                {
                    _segmentPointers = new List<SegmentPointer>();
                }

                return _segmentPointers;
            }
        }

        /// <summary>
        /// Gets the name of the message.
        /// </summary>
        public string Name
        {
            get
            {
                return this.GetName();
            }
        }

        /// <summary>
        /// Gets the sending application's name of the message.
        /// </summary>
        public string SendingApplication
        {
            get
            {
                if (this.MSHSegment == null)
                {
                    return string.Empty;
                }

                return this.MSHSegment.GetElementValue((int)HL7MessageHeaderSegmentPosition.MSH3SendingApplication, 0, 0, FieldDelimiter, CharacterEncoding);
            }
        }

        /// <summary>
        /// Gets the receiving application's name of the message.
        /// </summary>
        public string ReceivingApplication
        {
            get
            {
                if (this.MSHSegment == null)
                {
                    return string.Empty;
                }

                return this.MSHSegment.GetElementValue((int)HL7MessageHeaderSegmentPosition.MSH5ReceivingApplication, 0, 0, FieldDelimiter, CharacterEncoding);
            }
        }

        /// <summary>
        /// Gets the string of the message.
        /// </summary>
        /// <returns>The string of the message.</returns>
        public virtual string GetContent()
        {
            if (OpenSourceEntry != null && this.EndPosition > this.StartPosition)
            {
                return FileReaderProvider.Read(OpenSourceEntry, this.StartPosition, this.EndPosition);
            }

            return null;
        }

        /// <summary>
        /// Gets the Message object of the message.
        /// </summary>
        /// <returns>The Message object of the message.</returns>
        public virtual Message GetMessageObject()
        {
            string content = this.GetContent();
            if (!string.IsNullOrEmpty(content))
            {
                Message message = Message.CreateMessageFromString(content, this.MessageBeginningDelimiter, this.MessageEndingDelimiter, this.SegmentEndingDelimiter);
                if (message != null)
                {
                    message.MessagePointer = this;
                    message.OpenSourceEntry = this.OpenSourceEntry;
                }

                return message;
            }

            return null;
        }

        public MessagePointer GetMessagePointer()
        {
            return this;
        }

        /// <summary>
        /// Gets the list of segments contained in the message.
        /// </summary>
        /// <returns>The list of segment names.</returns>
        public HashSet<string> GetSegmentNames()
        {
            HashSet<string> hashSet = new HashSet<string>();
            if (this.SegmentPointers != null)
            {
                foreach (SegmentPointer item in this.SegmentPointers)
                {
                    hashSet.Add(item.Name);
                }
            }

            return hashSet;
        }

        /// <summary>
        /// Checks to see if two message item objects is equal.
        /// </summary>
        /// <param name="otherMessage">The message to be compared.</param>
        /// <returns>True if the messages are equal else False</returns>
        public bool IMessageEquals(IMessage otherMessage)
        {
            if (otherMessage == null)
            {
                return false;
            }

            return this == otherMessage.GetMessagePointer();
        }

        /// <summary>
        /// Checks to see if the message has a message type.
        /// </summary>
        public bool IsMessageTypePresent
        {
            get
            {
                if (this.MSHSegment == null)
                {
                    return false;
                }

                List<Field> messageTypeFields = this.MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH9MessageType);
                return messageTypeFields != null && messageTypeFields.Count > 0;
            }
        }

        /// <summary>
        /// Gets the EOL delimiter value specified, otherwise the Default is Segment Ending Delimiter.
        /// </summary>
        /// <returns>The EOL delimiter value.</returns>
        public string GetSpecifiedEOLDelimiterOrDefault()
        {
            if (string.IsNullOrEmpty(this.EndOfLineDelimiter))
            {
                return HL7Delimiter.Segment;
            }

            return this.EndOfLineDelimiter;
        }

        private string GetName()
        {
            string name = string.Empty;
            if (this.MSHSegment != null)
            {
                string type = this.MSHSegment.GetElementValue((int)HL7MessageHeaderSegmentPosition.MSH9MessageType, 1, 0, FieldDelimiter, CharacterEncoding);
                string trigger = this.MSHSegment.GetElementValue((int)HL7MessageHeaderSegmentPosition.MSH9MessageType, 2, 0, FieldDelimiter, CharacterEncoding);
                if (!string.IsNullOrEmpty(type) || !string.IsNullOrEmpty(trigger))
                {
                    name = !string.IsNullOrEmpty(trigger) ? string.Format("{0}_{1}", type, trigger) : type;
                }

                if (string.IsNullOrEmpty(name))
                {
                    name = this.MSHSegment.Name;
                }
            }

            if (string.IsNullOrEmpty(name))
            {
                return "MSG";
            }

            return name;
        }
    }
}
