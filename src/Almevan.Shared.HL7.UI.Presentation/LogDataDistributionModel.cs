using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Data distribution of a log: the elements counted, the count of each combination of their values, and the
    /// value the user focuses on.
    /// </summary>
    public class LogDataDistributionModel
    {
        public LogDataDistributionModel()
        {
            Fields = new List<DataDistributionFieldModel>();
            Dictionary = new Dictionary<DataDistributionEntry, int>();
            Entries = new List<DataDistributionEntry>();
        }

        public List<DataDistributionFieldModel> Fields { get; set; }

        /// <summary>
        /// Gets or sets the number of messages of each combination of values.
        /// </summary>
        public Dictionary<DataDistributionEntry, int> Dictionary { get; set; }

        /// <summary>
        /// Gets or sets the combination of values of each message.
        /// </summary>
        public List<DataDistributionEntry> Entries { get; set; }

        /// <summary>
        /// Gets or sets the value the user focuses on.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// Gets or sets the number of messages counted.
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Gets or sets the number of messages of the log.
        /// </summary>
        public int NumberOfMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the description of the elements is shown.
        /// </summary>
        public bool DescriptionEnabled { get; set; }

        /// <summary>
        /// Counts how often each combination of values of the fields occurs in the messages: one combination per message,
        /// or per occurrence of the segments of the fields.
        /// </summary>
        public void Count(IEnumerable<Message.Message> messages)
        {
            foreach (Message.Message message in messages)
            {
                var values = new DataDistributionGroupValue(Fields);
                foreach (DataDistributionFieldModel field in Fields)
                {
                    foreach (Segment segment in message.Segments.Where(segment => segment.Name == field.Segment))
                    {
                        values.GetSpecificValue(field, segment).Values.Add(segment.GetElementValue(field.FieldValue, field.ComponentValue, field.SubComponentValue, message.FieldDelimiter, message.CharacterEncoding));
                    }
                }
                foreach (DataDistributionEntry entry in values.GetAllPossibleEntries())
                {
                    int count;
                    Dictionary.TryGetValue(entry, out count);
                    Dictionary[entry] = count + 1;
                    Entries.Add(entry);
                }
                NumberOfMessage++;
            }
            TotalCount = Entries.Count;
        }
    }
}
