/*
 * Decides whether an HL7 element, addressed by segment, field, component and sub-component, passes
 * a filter that either includes or excludes its listed entries, and carries that filter to and
 * from XML. An entry uses -1 for the levels below the one it names, so one entry can select a
 * whole segment, one field, one component or a single sub-component. The copy constructor and
 * ReadXml both go through CopyProperties, which clones each entry; ReadXml first has
 * MessageComparisonConfigurationReaderUtil parse a separate filter. WriteXml emits the Version and
 * Type attributes and then one Field element per entry.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class HL7MessageComparisonFilter : IXmlSerializable
    {
        #region Public Property
        /// <summary>
        /// WriteXml writes this value as the Version attribute.
        /// </summary>
        public const string VERSION = "3.7";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_TYPE = "Type";

        public const string XML_ELEMENT_FIELD = "Field";
        #endregion

        #region Public Property
        public HL7MessageComparisonFilterType Type { get; set; }
        public List<HL7MessageComparisonFilterEntry> Fields
        {
            get
            {
                // The list is created on first access, so Fields never returns null; code that
                // must not allocate checks _fields directly, as ContainsField does.
                if (_fields == null)
                {
                    _fields = new List<HL7MessageComparisonFilterEntry>();
                }
                return _fields;
            }
            set { _fields = value; }
        }
        #endregion

        #region Private Field
        private List<HL7MessageComparisonFilterEntry> _fields;
        #endregion

        #region Public Method

        public HL7MessageComparisonFilter()
        {
        }

        public HL7MessageComparisonFilter(HL7MessageComparisonFilter copy)
        {
            CopyProperties(copy);
        }

        /// <summary>
        /// Tests _fields before touching Fields so that asking does not create an empty list; it is
        /// true only when at least one entry exists.
        /// </summary>
        [XmlIgnore]
        public bool ContainsField { get { return _fields != null && Fields.Count > 0; } }

        /// <summary>
        /// Returns whether the element is kept. With Include, it is true when any entry matches at
        /// one of its levels; with Exclude, it is true only when no entry matches. Example: under
        /// Include, the entry PID/3/-1/-1 gives true for (PID,3,1,1) through the field-level match
        /// but false for (PID,5,1,1). With no entries, Include keeps nothing and Exclude keeps
        /// everything.
        /// </summary>
        public bool ProcessElement(string segment, int field, int component, int subComponent)
        {
            if (ContainsField)
            {
                // Entry segments are upper-cased but the argument is not, so a lower-case segment
                // argument never matches. Each of these lines tests one level, with -1 matching
                // any value below it.
                var containSegment = Fields.Any(p => p.Segment.ToUpper() == segment && p.Field == -1 && p.Component == -1 && p.SubComponent == -1);
                var containField = Fields.Any(p => p.Segment.ToUpper() == segment && p.Field == field && p.Component == -1 && p.SubComponent == -1);
                var containComponent = Fields.Any(p => p.Segment.ToUpper() == segment && p.Field == field && p.Component == component && p.SubComponent == -1);
                var containSubComponent = Fields.Any(p => p.Segment.ToUpper() == segment && p.Field == field && p.Component == component && p.SubComponent == subComponent);

                if ((containSegment && Type == HL7MessageComparisonFilterType.Include) || (containField && Type == HL7MessageComparisonFilterType.Include) ||
                    (containComponent && Type == HL7MessageComparisonFilterType.Include) || (containSubComponent && Type == HL7MessageComparisonFilterType.Include) ||
                    !containSegment && !containField && !containComponent && !containSubComponent && Type == HL7MessageComparisonFilterType.Exclude)
                {
                    return true;
                }

                return false;

            }
            else
            {
                return Type == HL7MessageComparisonFilterType.Exclude;
            }

        }

        /// <summary>
        /// Two empty filters count as similar whatever their Type. Otherwise entries are compared
        /// pairwise, in order, with their Equals, and Type is not compared.
        /// </summary>
        public bool IsSimilarWith(HL7MessageComparisonFilter other)
        {
            if (!ContainsField && !other.ContainsField) return true;

            return Fields.SequenceEqual(other.Fields);
        }

        #endregion

        #region Private Member

        /// <summary>
        /// Clones each entry through its copy constructor so the two filters share no entry
        /// objects. New entries are appended to any already present, and a null copy leaves this
        /// instance unchanged.
        /// </summary>
        private void CopyProperties(HL7MessageComparisonFilter copy)
        {
            if (copy != null)
            {
                Type = copy.Type;
                if (copy.ContainsField)
                {
                    foreach (HL7MessageComparisonFilterEntry field in copy.Fields)
                    {
                        Fields.Add(new HL7MessageComparisonFilterEntry(field));
                    }
                }
            }
        }

        #endregion
        #region Implementation of IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The shared reader does the parsing, and its result is copied in, so this instance
            // keeps its own list.
            var copy = MessageComparisonConfigurationReaderUtil.ReadMessageComparisonFilter(reader);
            CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());

            // An empty filter writes only its attributes and no Field elements.
            if (ContainsField)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_FIELD, Fields);
            }
        }

        #endregion
    }
}
