using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// This class represents a pointer to a HL7 segment in a file.
    /// </summary>
    public class SegmentPointer
    {
        public SegmentPointer()
        {
        }

        public SegmentPointer(MessagePointer messagePointer, long startPosition, long endPosition, string name) : this()
        {
            this.MessagePointer = messagePointer;
            this.StartPosition = startPosition;
            this.EndPosition = endPosition;
            this.Name = name;
        }

        /// <summary>
        /// Constructor for the class that takes in the message pointer and the segment object
        /// </summary>
        /// <param name="messagePointer">The message pointer that the segment belongs to.</param>
        /// <param name="segment">The segment associated with the pointer.</param>
        public SegmentPointer(MessagePointer messagePointer, Segment segment) : this()
        {
            this.MessagePointer = messagePointer;
            if (segment != null)
            {
                this.Name = segment.Name;
                this.MaxFieldId = segment.GetMaxFieldId();
            }
        }

        /// <summary>
        /// Gets or sets the message pointer that this segment belongs to.
        /// </summary>
        public MessagePointer MessagePointer { get; set; }

        /// <summary>
        /// Gets or sets the position of the start of the segment.
        /// </summary>
        public long StartPosition { get; set; }

        /// <summary>
        /// Gets or sets the position of the end of the segment.
        /// </summary>
        public long EndPosition { get; set; }

        /// <summary>
        /// Gets or sets the name of the segment pointer
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the maximmum field id used for sorting/ordering the pointers
        /// </summary>
        public int MaxFieldId { get; set; }

        /// <summary>
        /// Gets the segment object build from the pointer
        /// </summary>
        public Segment GetSegmentObject()
        {
            if (this.MessagePointer is MessagePointerExtension)
            {
                return this.MessagePointer.GetMessageObject().Segments[this.MessagePointer.SegmentPointers.IndexOf(this)];
            }

            if (this.MessagePointer != null && this.MessagePointer.OpenSourceEntry != null && (this.EndPosition > this.StartPosition))
            {
                string raw = FileReaderProvider.Read(this.MessagePointer.OpenSourceEntry, this.StartPosition, this.EndPosition);
                if (!string.IsNullOrEmpty(raw))
                {
                    raw = StringUtil.ReplaceLastOccurrence(raw, this.MessagePointer.MessageEndingDelimiter, string.Empty);
                    raw = StringUtil.ReplaceLastOccurrence(raw, this.MessagePointer.SegmentEndingDelimiter, string.Empty);

                    string fieldDelimiter = !string.IsNullOrEmpty(this.MessagePointer.FieldDelimiter) ? this.MessagePointer.FieldDelimiter : "|";
                    string componentDelimiter = !string.IsNullOrEmpty(this.MessagePointer.ComponentDelimiter) ? this.MessagePointer.ComponentDelimiter : "^";
                    string repeatDelimiter = !string.IsNullOrEmpty(this.MessagePointer.RepeatDelimiter) ? this.MessagePointer.RepeatDelimiter : "~";
                    string subComponentDelimiter = !string.IsNullOrEmpty(this.MessagePointer.SubComponentDelimiter) ? this.MessagePointer.SubComponentDelimiter : "&";
                    string escapeDelimiter = !string.IsNullOrEmpty(this.MessagePointer.EscapeDelimiter) ? this.MessagePointer.EscapeDelimiter : "\\";
                    return HL7MessageReader.ProcessSegmentHL7(raw, fieldDelimiter, componentDelimiter, repeatDelimiter, subComponentDelimiter, escapeDelimiter);
                }
            }

            return null;
        }
    }
}
