/*
 * Holds the result of comparing two tables for one HL7 field, with the entry-level differences
 * found, and serializes itself to and from XML by hand through IXmlSerializable. WriteXml emits
 * the two table ids and the field as attributes, skipping empty ones, and then writes each
 * TableEntryDifference as a child element through XmlSerializer. ReadXml reads those attributes
 * back and then collects consecutive TableEntryDifference child elements. Table1, Table2 and the
 * two FirstDifferentTableEntry properties are never written by WriteXml, so they are lost on an
 * XML round trip.
 */
using Almevan.Shared.Table;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using XmlUtil = Almevan.Shared.Util.XmlUtil;

namespace Almevan.Shared.HL7.Comparison
{
    public class FieldTableDifference : IXmlSerializable
    {
        #region Constructors

        public FieldTableDifference()
        { }

        public FieldTableDifference(string tableId1, string tableId2, string field)
        {
            TableId1 = tableId1;
            TableId2 = tableId2;
            Field = field;
        }

        #endregion Constructors

        #region Public Methods

        public string TableId1 { get; set; }
        public string TableId2 { get; set; }

        /// <summary>
        /// Example: MSH-9.1.
        /// </summary>
        public string Field { get; set; }

        public List<TableEntryDifference> EntryDifferences { get; set; }

        public Shared.Table.Table Table1 { get; set; }
        public Shared.Table.Table Table2 { get; set; }

        public string FirstDifferentTableEntry1
        {
            get;
            set;
        }

        public string FirstDifferentTableEntry2
        {
            get;
            set;
        }

        /// <summary>
        /// No other state counts as a difference here, so the whole result counts as different only
        /// when at least one entry difference is present.
        /// </summary>
        public bool AnyDifferenceExists => ChildrenDifferenceExists;
        /// <summary>
        /// A null list and an empty list both mean no difference, which matters because ReadXml
        /// leaves the list null when the element has no child entries.
        /// </summary>
        public bool ChildrenDifferenceExists => EntryDifferences != null && EntryDifferences.Count > 0;

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // The element is handled only when its local name equals the runtime type name.
                // For any other element the reader is left where it is and every property keeps
                // its current value.
                if (reader.LocalName == GetType().Name)
                {
                    // The XmlReader indexer yields null for a missing attribute, so the ids and
                    // field that WriteXml skipped because they were empty read back as null.
                    TableId1 = reader["TableId1"];
                    TableId2 = reader["TableId2"];
                    Field = reader["Field"];

                    // Moves off the start element so that MoveToContent in the loop lands on the
                    // first child node.
                    reader.Read();

                    // The loop ends at the first content node that is not a TableEntryDifference
                    // element, such as the parent's end tag. That end tag is not consumed here.
                    while (
                        (reader.MoveToContent() == XmlNodeType.Element) && (reader.LocalName == typeof(TableEntryDifference).Name))
                    {
                        // The list is created only when the first child element is found, so an
                        // element without children keeps EntryDifferences null.
                        if (EntryDifferences == null)
                            EntryDifferences = new List<TableEntryDifference>();

                        XmlSerializer childSerializer;

                        {
                            childSerializer = new XmlSerializer(typeof(TableEntryDifference));
                        }

                        var childElement = (TableEntryDifference)childSerializer.Deserialize(reader);
                        if (childElement != null)
                            EntryDifferences.Add(childElement);

                        reader.Read();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Each attribute is written only when it has a value, which keeps absent ids out of
            // the XML entirely.
            if (string.IsNullOrEmpty(TableId1) == false)
                writer.WriteAttributeString("TableId1", TableId1);

            if (string.IsNullOrEmpty(TableId2) == false)
                writer.WriteAttributeString("TableId2", TableId2);

            if (string.IsNullOrEmpty(Field) == false)
                writer.WriteAttributeString("Field", Field);

            if (EntryDifferences != null)
            {
                foreach (var entryDifference in EntryDifferences)
                {
                    // Each entry gets its own TableEntryDifference element, written with
                    // XmlUtil.EmptySerializerNamespace as the namespace set, directly under the
                    // current element.
                    XmlSerializer childSerializer = new(typeof(TableEntryDifference));
                    childSerializer.Serialize(writer, entryDifference, XmlUtil.EmptySerializerNamespace);
                }
            }
        }
        #endregion
    }
}
