/*
 * Models the tree of differences found by a comparison. A group node holds its own difference list
 * plus a list of child entries, and each child entry wraps either a segment link node or a nested
 * group node. Each node keeps the objects from both compared sides, suffixed 1 and 2. Lookups by
 * name and position search only a group's direct children. The child wrapper controls its own XML
 * form, writing the wrapped node as an element named after its type and reading it back by that
 * element name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Comparison
{
    public class SegmentGroupDifference
    {
        public SegmentGroupDifference() { }

        public SegmentGroupDifference(String name, int position)
        {
            Name = name;
            Position = position;
        }

        public string Name { get; set; }
        public int Position { get; set; }
        public List<Almevan.Shared.Comparison.Difference> Differences { get; set; }
        public List<SegmentGroupOrSegmentDifference> SegmentGroupOrSegmentDifferences { get; set; }
        public Almevan.Shared.HL7.Specification.SegmentGroupLink SegmentGroupLink1 { get; set; }
        public Almevan.Shared.HL7.Specification.SegmentGroupLink SegmentGroupLink2 { get; set; }

        /// <summary>
        /// True when the group has its own differences or any child entry; only the child list's
        /// count is checked, so a child whose own lists are empty still counts.
        /// </summary>
        public bool AnyDifferenceExists
        {
            get { return DifferenceExists || ChildrenDifferenceExists; }
        }

        public bool DifferenceExists
        {
            get { return Differences != null && Differences.Count > 0; }
        }

        public bool ChildrenDifferenceExists
        {
            get { return SegmentGroupOrSegmentDifferences != null && SegmentGroupOrSegmentDifferences.Count > 0; }
        }

        /// <summary>
        /// Returns the first direct child whose link node matches both name (an exact,
        /// case-sensitive Equals) and position; nested groups are not searched, and a null or empty
        /// child list gives null.
        /// </summary>
        public SegmentLinkDifference GetSegmentLinkDifference(string name, int position)
        {
            if (SegmentGroupOrSegmentDifferences != null && SegmentGroupOrSegmentDifferences.Count > 0)
            {
                IEnumerable<SegmentGroupOrSegmentDifference> segmentLinkDifferences = SegmentGroupOrSegmentDifferences.Where(s => (s.SegmentLinkDifference != null && s.SegmentLinkDifference.Name.Equals(name) && s.SegmentLinkDifference.Position == position));
                if (segmentLinkDifferences.Count() > 0)
                {
                    return segmentLinkDifferences.First().SegmentLinkDifference;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as for segment links, but over child entries that wrap a group node, so a
        /// link and a group with equal name and position do not collide.
        /// </summary>
        public SegmentGroupDifference GetSegmentGroupDifference(string name, int position)
        {
            if (SegmentGroupOrSegmentDifferences != null && SegmentGroupOrSegmentDifferences.Count > 0)
            {
                IEnumerable<SegmentGroupOrSegmentDifference> segmentGroupDifferences = SegmentGroupOrSegmentDifferences.Where(s => (s.SegmentGroupDifference != null && s.SegmentGroupDifference.Name.Equals(name) && s.SegmentGroupDifference.Position == position));
                if (segmentGroupDifferences.Count() > 0)
                {
                    return segmentGroupDifferences.First().SegmentGroupDifference;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Holds one of two node kinds; if both are set, only the segment link node is written, because
    /// WriteXml checks it first.
    /// </summary>
    public class SegmentGroupOrSegmentDifference : IXmlSerializable
    {
        public SegmentLinkDifference SegmentLinkDifference { get; set; }
        public SegmentGroupDifference SegmentGroupDifference { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The element name picks the serializer, so an element named after neither type leaves
            // both properties null.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == typeof(SegmentLinkDifference).Name || reader.LocalName == typeof(SegmentGroupDifference).Name)
                {
                    XmlSerializer serializer;
                    if (reader.LocalName == typeof(SegmentLinkDifference).Name)
                    {
                        serializer = new XmlSerializer(typeof(SegmentLinkDifference));
                        SegmentLinkDifference = (SegmentLinkDifference)serializer.Deserialize(reader);
                    }
                    else
                    {
                        serializer = new XmlSerializer(typeof(SegmentGroupDifference));
                        SegmentGroupDifference = (SegmentGroupDifference)serializer.Deserialize(reader);
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            if (SegmentLinkDifference != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(SegmentLinkDifference));
                serializer.Serialize(writer, SegmentLinkDifference, XmlUtil.EmptySerializerNamespace);
            }
            else if (SegmentGroupDifference != null)
            {
                // A group node is written only when at least one of its lists is non-null, even if
                // that list is empty; a group with both lists null produces no output for this
                // entry.
                if ((SegmentGroupDifference.Differences != null || SegmentGroupDifference.SegmentGroupOrSegmentDifferences != null))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SegmentGroupDifference));
                    serializer.Serialize(writer, SegmentGroupDifference, XmlUtil.EmptySerializerNamespace);
                }
            }
        }
    }

    /// <summary>
    /// Leaf node for a single segment, holding the links and segment definitions from both sides
    /// alongside its differences.
    /// </summary>
    public class SegmentLinkDifference
    {
        public SegmentLinkDifference() { }

        public SegmentLinkDifference(String name, int position)
        {
            Name = name;
            Position = position;
        }
        public string Name { get; set; }
        public int Position { get; set; }
        public List<Almevan.Shared.Comparison.Difference> Differences { get; set; }
        public Almevan.Shared.HL7.Specification.SegmentLink SegmentLink1 { get; set; }
        public Almevan.Shared.HL7.Specification.SegmentLink SegmentLink2 { get; set; }
        public Almevan.Shared.HL7.Specification.SegmentDefinition SegmentDefinition1 { get; set; }
        public Almevan.Shared.HL7.Specification.SegmentDefinition SegmentDefinition2 { get; set; }

        /// <summary>
        /// A link has no children, so this reduces to its own difference list being non-empty.
        /// </summary>
        public bool AnyDifferenceExists
        {
            get { return DifferenceExists; }
        }

        public bool DifferenceExists
        {
            get { return Differences != null && Differences.Count > 0; }
        }
    }
}
