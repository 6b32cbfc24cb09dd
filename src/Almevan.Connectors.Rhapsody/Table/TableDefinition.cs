using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.Table
{
    /// <summary>
    /// The Rhapsody XML format for Table definitions.
    /// This inherits from IXmlSerializable so that it can serialize/deserialize
    /// with it's own internal code.
    /// </summary>
    public class TableDefinition : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_CODESYS = "Codesys";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_VERSION = "Version";

        public const string XML_ELEMENT_TABLE_ELEMENT = "TableElement";
        
        private List<TableElement> _tableElements;

        public string Id { get; set; }

        public string Name { get; set; }

        public string Codesys { get; set; }

        public string Type { get; set; }

        public string Version { get; set; }

        public List<TableElement> TableElements
        {
            get
            {
                if (_tableElements == null)
                {
                    _tableElements = new List<TableElement>();
                }
                return _tableElements;
            }
            set { _tableElements = value; }
        }

        public bool ContainsTableElement
        {
            get { return _tableElements != null && TableElements.Count > 0; }
        }

        #region Conversion Methods
        public BaseTable GetTable()
        {
            BaseTable baseTable = new BaseTable();
            baseTable.Id = Id;
            baseTable.Name = Name;
            IEnumerable<string> tableTypeEnumNames =
                CollectionUtil.GetListFromEnumerator<object>(System.Enum.GetValues(typeof(BaseTableType)).GetEnumerator()).Select(p => p.ToString());
            baseTable.Type = !string.IsNullOrEmpty(Type) && tableTypeEnumNames.Contains(Type) ? (BaseTableType)System.Enum.Parse(typeof(BaseTableType), Type) : BaseTableType.Undefined;
            if (ContainsTableElement)
            {
                baseTable.Entries = new List<BaseTableEntry>();
                foreach (TableElement tableElement in TableElements)
                {
                    BaseTableEntry baseTableEntry = tableElement.GetTableEntry();
                    if (baseTableEntry != null)
                    {
                        baseTable.Entries.Add(baseTableEntry);
                    }
                }
            }
            return baseTable;
        }

        public static TableDefinition GetFromTableMetadata(BaseTableMetadata tableMetadata)
        {
            var tableDefinition = new TableDefinition();
            if (tableMetadata != null)
            {
                tableDefinition.Id = tableMetadata.Id;
                tableDefinition.Name = tableMetadata.Name;
                tableDefinition.Type = tableMetadata.Type.ToString();
                if (tableMetadata.Table != null && tableMetadata.Table.Entries != null)
                {
                    tableDefinition.TableElements = new List<TableElement>();
                    foreach (BaseTableEntry tableEntry in tableMetadata.Table.Entries)
                    {
                        tableDefinition.TableElements.Add(TableElement.GetFromTableEntry(tableEntry));
                    }
                }
            }
            return tableDefinition;
        }
        #endregion

        #region ImplementationOfIXmlSerializable
        public XmlSchema GetSchema()
        {
            // Retu
            //rns null. XmlSchema provides an XML representation of the object. Because this is used for XML Web Services backward compatibility, and all objects used by the XML Web Services model must implement IXmlSerializable, the class is required to structure its XML according to built-in structures that that model excpects. For more information, see XML Schema Part 1 and XML Schema Part 1.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // If the read pointer is sitting on XmlNodeType.Attribute, add XmlNodeType.Element instead.
            if (XmlNodeType.Element == reader.MoveToContent())
            {
                var isEmpty = reader.IsEmptyElement;

                // Get properties
                Id = reader[XML_ATTRIBUTE_ID];
                Name = reader[XML_ATTRIBUTE_NAME];
                Codesys = reader[XML_ATTRIBUTE_CODESYS];
                Type = reader[XML_ATTRIBUTE_TYPE];
                Version = reader[XML_ATTRIBUTE_VERSION];

                // Position the reader on the next node immediately after this element's current node to avoid
                // deserialization loop
                // Notes: There is no other call to reader.ReadStartElement() so reading can start right at the
                //        beggining of the current value read.
                // Visual Studio IDE recommends you to raise exception InvalidOperationException("Your overridden 
                // IXmlSerializable.ReadXml() implementation must advance the reader, because the XmlSerializer 
                // has already read from your IXmlSerializable object and expects the reader to be advanced.”); 
                // when reader has not advanced
                // at the end of the function execution
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (XmlNodeType.Element == reader.MoveToContent())
                    {
                        if (reader.LocalName == XML_ELEMENT_TABLE_ELEMENT)
                        {
                            TableElement tableElement = new TableElement();
                            tableElement.ReadXml(reader);
                            TableElements.Add(tableElement);
                        }
                        else
                        {
                            // In the case of an unknown tag, skip it
                            reader.Skip();
                        }
                    }
                    // Reached the closing tag
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Id));
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Name));
            if (!string.IsNullOrEmpty(Codesys))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CODESYS, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Codesys));
            }
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Type));
            if (!string.IsNullOrEmpty(Version))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Version));
            }
            if (ContainsTableElement)
            {
                foreach (TableElement tableElement in TableElements)
                {
                    writer.WriteStartElement(XML_ELEMENT_TABLE_ELEMENT);
                    tableElement.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
        #endregion
    }
}
