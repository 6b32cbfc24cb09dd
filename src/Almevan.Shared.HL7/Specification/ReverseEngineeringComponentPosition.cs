/*
 * Identifies one segment, field, component and sub-component location as a value, with -1 marking
 * a level that is not given. A position can be built from the dotted text form or copied from
 * another one. Equality covers all four parts, so a position can serve as a dictionary or set key.
 * It reads and writes itself as attributes of an XML element that the caller opens and closes.
 */
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
    /// <summary>
    /// The position (segment, field, component, sub-component) of an element whose properties were found by reverse engineering.
    /// Written as "PID.3.1" (segment.field.component.subComponent); an absent level is -1.
    /// </summary>
    public class ReverseEngineeringComponentPosition
    {
        #region Constants

        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

        #endregion

        #region Constructors

        /// <summary>
        /// The default position has a null segment and every level at -1.
        /// </summary>
        public ReverseEngineeringComponentPosition() : this(null, -1, -1, -1)
        {
        }

        public ReverseEngineeringComponentPosition(string segment, int field, int component, int subComponent)
        {
            Segment = segment;
            Field = field;
            Component = component;
            SubComponent = subComponent;
        }

        /// <summary>
        /// A null copy keeps the defaults set by this().
        /// </summary>
        public ReverseEngineeringComponentPosition(ReverseEngineeringComponentPosition copy) : this()
        {
            if (copy != null)
            {
                Segment = copy.Segment;
                Field = copy.Field;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
            }
        }

        /// <summary>
        /// Creates the position from its text form, "PID.3.1".
        /// </summary>
        public ReverseEngineeringComponentPosition(string position) : this()
        {
            // Splitting never yields an empty array, so parts[0] always exists. E.g. "PID.3" gives
            // Segment "PID", Field 3, and Component and SubComponent -1. A level that does not
            // parse is given -1 as its fallback. A null position gives an empty, not a null,
            // Segment.
            string[] parts = (position ?? string.Empty).Split('.');
            Segment = parts[0];
            Field = parts.Length > 1 ? FormatUtil.TryParseInt(parts[1], -1) : -1;
            Component = parts.Length > 2 ? FormatUtil.TryParseInt(parts[2], -1) : -1;
            SubComponent = parts.Length > 3 ? FormatUtil.TryParseInt(parts[3], -1) : -1;
        }

        #endregion

        #region Properties

        public string Segment { get; set; }
        public int Field { get; set; }
        public int Component { get; set; }
        public int SubComponent { get; set; }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            var other = obj as ReverseEngineeringComponentPosition;
            // Segment is compared with ordinal string equality, so "pid.3" and "PID.3" are
            // different positions.
            return other != null && Segment == other.Segment && Field == other.Field && Component == other.Component && SubComponent == other.SubComponent;
        }

        public override int GetHashCode()
        {
            // Shifting Component and SubComponent keeps swapped levels apart, e.g. Field 1
            // Component 2 hashes to 1^512=513 and Field 2 Component 1 to 2^256=258. Equal
            // positions always hash alike, because the same four parts are used as in Equals.
            return (Segment != null ? Segment.GetHashCode() : 0) ^ Field.GetHashCode() ^ (Component.GetHashCode() << 8) ^ (SubComponent.GetHashCode() << 16);
        }

        /// <summary>
        /// Reads the position from the attributes of the current element (the element itself is left to the caller).
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // Only attributes are read and the reader is not moved past the element. A missing
            // Segment attribute gives null, and each level is parsed with -1 as its fallback.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                Segment = reader[XML_ATTRIBUTE_SEGMENT];
                Field = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_FIELD], -1);
                Component = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COMPONENT], -1);
                SubComponent = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_SUB_COMPONENT], -1);
            }
        }

        /// <summary>
        /// Writes the position as attributes of the current element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // A null Segment is written as an empty attribute, so writing and then reading back
            // turns null into an empty string.
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment ?? string.Empty);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
        }

        #endregion
    }
}
