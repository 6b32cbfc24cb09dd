/*
 * Models a code table with an id, a name, a type, an optional count structure and a list of
 * entries, and offers lookups, comparison and XML storage for it. Compare reports differences on
 * the table's own attributes. The static helpers describe which attributes a comparison or gap
 * analysis can use. ReadXml and WriteXml round-trip the table and hand each TableEntry child to
 * that class's own serializer. ReadXml also maps several type names onto other TableType member
 * names before parsing.
 */
using Almevan.Shared.Comparison;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Table
{
    public class Table : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_COUNT_STRUCTURE = "CountStructure";

        public const string XML_ELEMENT_TABLE_ENTRY = "TableEntry";

        #endregion Constants

        #region Constructors

        public Table()
        {
        }

        /// <summary>
        /// Deep copy: each entry is cloned through the TableEntry copy constructor. A source with
        /// null Entries keeps Entries null here rather than getting an empty list.
        /// </summary>
        public Table(Table copy)
        {
            if (copy != null)
            {
                Type = copy.Type;
                Id = copy.Id;
                Name = copy.Name;
                CountStructure = copy.CountStructure;

                if (copy.Entries != null)
                {
                    Entries = new List<TableEntry>();
                    foreach (TableEntry tableEntry in copy.Entries) { Entries.Add(new TableEntry(tableEntry)); }
                }
            }
        }

        #endregion Constructors

        #region Properties

        public TableType Type { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string CountStructure { get; set; }
        public List<TableEntry> Entries { get; set; }
        public bool ContainsEntry { get { return Entries != null && Entries.Count > 0; } }
        /// <summary>
        /// Example: Id "T1" with Name "Sex" gives "T1 - Sex", while a null or empty Name gives just
        /// "T1".
        /// </summary>
        public string LongName { get { return Id + (!string.IsNullOrEmpty(Name) ? " - " + Name : string.Empty); } }

        #endregion Properties

        #region Methods

        #region Public methods

        /// <summary>
        /// Only Name and Type are checked here; other attributes in the set, such as Entries, are
        /// not examined by this method. A null otherTable counts as a difference for each requested
        /// attribute, with null as the other side's value.
        /// </summary>
        public List<Difference> Compare(Table otherTable, HashSet<DifferenceAttributeType> differenceAttributeList,
            bool ignoreCase, bool fuzzyMatch)
        {
            List<Difference> result = new List<Difference>();

            if (differenceAttributeList.Contains(DifferenceAttributeType.Name))
            {
                if (otherTable == null || !Name.Compare(otherTable.Name, ignoreCase, fuzzyMatch))
                {
                    result.Add(new Difference(DifferenceAttributeType.Name, Name, otherTable?.Name));
                }
            }

            if (differenceAttributeList.Contains(DifferenceAttributeType.Type))
            {
                if (otherTable == null || !Type.Equals(otherTable.Type))
                {
                    result.Add(new Difference(DifferenceAttributeType.Type, Type.ToString(), otherTable?.Type.ToString()));
                }
            }

            return result;
        }

        public static HashSet<DifferenceAttributeType> GetDifferenceAttributeList()
        {
            return new HashSet<DifferenceAttributeType>
            {
                DifferenceAttributeType.Name,
                DifferenceAttributeType.Type,
                DifferenceAttributeType.Entries,
                DifferenceAttributeType.PresenceInReference,
                DifferenceAttributeType.PresenceInCompared
            };
        }

        public static List<DifferenceAttributeType> GetGapAnalysisDifferenceAttributeList()
        {
            // Returns an empty list, so the dictionary built from it below is empty and no
            // resource lookups happen.
            return new List<DifferenceAttributeType> { };
        }

        public static Dictionary<DifferenceAttributeType, string> GetGapAnalysisDifferenceAttributeDictionary()
        {
            Dictionary<DifferenceAttributeType, string> differenceAttributeDictionary = new Dictionary<DifferenceAttributeType, string>();

            List<DifferenceAttributeType> gapAnalysisDifferenceAttributeList = GetGapAnalysisDifferenceAttributeList();
            foreach (DifferenceAttributeType differenceAttribute in gapAnalysisDifferenceAttributeList)
            {
                // The label key is the prefix plus the attribute's string form, the same scheme
                // TableEntry uses with its own prefix.
                string value = ResourceUtil.GetResource(Resource.ResourceManager, "lblDifferenceAttributeType_Table_" + differenceAttribute);
                differenceAttributeDictionary.Add(differenceAttribute, value);
            }

            return differenceAttributeDictionary;
        }

        public List<TableEntry> GetTableEntry(string value) { return GetTableEntry(value, true); }

        /// <summary>
        /// Returns null when the table has no entries, but an empty list when entries exist and
        /// none match, so callers must handle both. A null value is treated as an empty string,
        /// which also keeps the ignore-case Equals call from being made on null. Example: searching
        /// "abc" among entries "abc" and "ABC" returns one entry case-sensitively and both
        /// otherwise.
        /// </summary>
        public List<TableEntry> GetTableEntry(string value, bool caseSensitive)
        {
            value = value ?? string.Empty;
            if (!ContainsEntry) { return null; }
            return Entries.Where(entry => caseSensitive ? value == entry.Value : value.Equals(entry.Value, StringComparison.InvariantCultureIgnoreCase)).ToList();
        }

        public bool EntryExists(string value, bool caseSensitive)
        {
            // Covers both the null and the empty result of GetTableEntry.
            List<TableEntry> tableEntryList = GetTableEntry(value, caseSensitive);
            return tableEntryList != null && tableEntryList.Count > 0;
        }

        /// <summary>
        /// True as soon as any entry has a non-empty value under any of the given column names.
        /// Null or empty columns, or null Entries, give false.
        /// </summary>
        public bool ContainsCustomValues(List<CustomColumn> customColumns)
        {
            if (customColumns != null && Entries != null && customColumns.Count > 0)
            {
                foreach (TableEntry tableEntry in Entries)
                {
                    foreach (CustomColumn customColumn in customColumns)
                    {
                        // GetCustomPropertyValue reads through the CustomPropertyValues getter,
                        // which gives each entry that had no dictionary an empty one.
                        // TableEntry.WriteXml drops it again when it stays empty.
                        if (!tableEntry.GetCustomPropertyValue(customColumn.Name).IsNullOrEmpty()) { return true; }
                    }
                }
            }

            return false;
        }

        #endregion Public methods

        #endregion Methods

        #region Inherited methods

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                CountStructure = reader[XML_ATTRIBUTE_COUNT_STRUCTURE];

                string value  = reader[XML_ATTRIBUTE_TYPE];
                // The type attribute is remapped before parsing: Imported and External become HL7,
                // DataDictionary becomes PreLoaded, and Combined becomes ReverseEngineering. Local
                // is passed as the fallback for a missing or unparsable value.
                value = value == "Imported" || value == "External" ? "HL7" : value;
                value = value == "DataDictionary" ? "PreLoaded" : (value == "Combined" ? "ReverseEngineering" : value);
                Type = EnumUtil.TryParse<TableType>(value, TableType.Local);

                reader.ReadStartElement();

                if (isEmpty == false)
                {
                    // Entries is only assigned for a non-empty element. A self-closing element
                    // leaves it null, while a start and end tag with no children gives an empty
                    // list; both make ContainsEntry false.
                    Entries = new List<TableEntry>();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_TABLE_ENTRY)
                        {
                            TableEntry tableEntry = new TableEntry();
                            tableEntry.ReadXml(reader);
                            Entries.Add(tableEntry);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());
            // CountStructure is omitted when empty, so ReadXml then gets null from the missing
            // attribute.
            if (!string.IsNullOrEmpty(CountStructure)) { writer.WriteAttributeString(XML_ATTRIBUTE_COUNT_STRUCTURE, CountStructure); }

            // Each entry becomes a child named TableEntry, the name ReadXml looks for.
            if (Entries != null) { XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_TABLE_ENTRY, Entries); }
        }

        #endregion IXmlSerializable

        #endregion Inherited methods
    }
}
