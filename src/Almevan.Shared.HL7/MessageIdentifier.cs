using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// The values that an identification field (segment, field, component, sub-component) takes in a message,
    /// each with the index of the field it was read from.
    /// </summary>
    public class MessageIdentifier
    {
        public MessageIdentifier()
        {
            Values = new List<string>();
            FieldIndex = new List<int>();
        }

        public MessageIdentifier(HL7MessageComparisonIdentificationField identificationField) : this()
        {
            if (identificationField != null)
            {
                Segment = identificationField.Segment;
                Field = identificationField.Field;
                Component = identificationField.Component;
                SubComponent = identificationField.SubComponent;
            }
        }

        public string Segment { get; set; }
        public int Field { get; set; }
        public int Component { get; set; }
        public int SubComponent { get; set; }

        /// <summary>
        /// The values read, in the order of <see cref="FieldIndex"/>.
        /// </summary>
        public List<string> Values { get; set; }

        /// <summary>
        /// The index in the message of the field each value was read from.
        /// </summary>
        public List<int> FieldIndex { get; set; }

        /// <summary>
        /// Gets the identifier of the list for the same element as the identification field, null when there is none.
        /// </summary>
        public static MessageIdentifier GetSimilarIdentifier(HL7MessageComparisonIdentificationField identificationField, List<MessageIdentifier> identifiers)
        {
            if (identificationField == null || identifiers == null)
                return null;
            return identifiers.FirstOrDefault(i => i.Segment == identificationField.Segment && i.Field == identificationField.Field &&
                                                   i.Component == identificationField.Component && i.SubComponent == identificationField.SubComponent);
        }

        public override int GetHashCode()
        {
            int result = (Segment != null ? Segment.GetHashCode() : 0) ^ Field.GetHashCode() ^ (Component.GetHashCode() << 8) ^ (SubComponent.GetHashCode() << 16);
            if (Values != null)
            {
                foreach (string value in Values.Where(v => v != null))
                    result ^= value.GetHashCode();
            }
            return result;
        }

        public override bool Equals(object obj)
        {
            var other = obj as MessageIdentifier;
            return other != null && Segment == other.Segment && Field == other.Field && Component == other.Component && SubComponent == other.SubComponent &&
                   (Values ?? new List<string>()).SequenceEqual(other.Values ?? new List<string>());
        }
    }
}
