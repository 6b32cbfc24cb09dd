using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Differences between two field links (fields, components or sub-components of a segment or data type) at the same position.
    /// </summary>
    public class FieldLinkDifference
    {
        public FieldLinkDifference() { }

        public FieldLinkDifference(string name, string dataType, int position)
        {
            Name = name;
            DataType = dataType;
            Position = position;
        }

        public FieldLinkDifference(FieldLinkDifference copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                DataType = copy.DataType;
                Position = copy.Position;
                Differences = copy.Differences != null ? new List<Difference>(copy.Differences) : null;
                FieldLink1 = copy.FieldLink1;
                FieldLink2 = copy.FieldLink2;
                FieldDefinition1 = copy.FieldDefinition1;
                FieldDefinition2 = copy.FieldDefinition2;
                FieldTableDifference = copy.FieldTableDifference;
            }
        }

        public string Name { get; set; }
        public string DataType { get; set; }

        /// <summary>
        /// Gets or sets the position (0-based) of the field link in its segment or data type.
        /// </summary>
        public int Position { get; set; }

        public List<Difference> Differences { get; set; }
        public FieldLink FieldLink1 { get; set; }
        public FieldLink FieldLink2 { get; set; }
        public FieldDefinition FieldDefinition1 { get; set; }
        public FieldDefinition FieldDefinition2 { get; set; }
        public FieldTableDifference FieldTableDifference { get; set; }

        public bool DifferenceExists
        {
            get { return Differences != null && Differences.Count > 0; }
        }

        /// <summary>
        /// Gets the difference on the given attribute of the field link, null when there is none.
        /// </summary>
        public Difference GetDifferenceByDifferenceAttributeType(DifferenceAttributeType attribute)
        {
            return Differences != null ? Differences.FirstOrDefault(d => d.Attribute == attribute) : null;
        }
    }
}
