using Almevan.Connectors.HL7;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Table
{
    /// <summary>
    /// The Rhapsody XML format for Table library.
    /// This inherits from IXmlSerializable so that it can serialize/deserialize
    /// with it's own internal code.
    /// </summary>
    public class TableLibrary : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_ORGANIZATION_NAME = "OrganizationName";
        public const string XML_ATTRIBUTE_TABLE_LIBRARY_VERSION = "TableLibraryVersion";
        public const string XML_ATTRIBUTE_STATUS = "Status";
        public const string XML_ATTRIBUTE_TABLE_LIBRARY_IDENTIFIER = "TableLibraryIdentifier";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        public const string XML_ELEMENT_TABLE_DEFINITION = "TableDefinition";
        
        private List<TableDefinition> _tableDefinitions;

        public string Name { get; set; }

        public string OrganizationName { get; set; }

        public string TableLibraryVersion { get; set; }

        public string Status { get; set; }

        public string TableLibraryIdentifier { get; set; }

        public string Description { get; set; }

        public List<TableDefinition> TableDefinitions
        {
            get
            {
                if (_tableDefinitions == null)
                {
                    _tableDefinitions = new List<TableDefinition>();
                }
                return _tableDefinitions;
            }
            set { _tableDefinitions = value; }
        }

        public bool ContainsTableDefinition
        {
            get { return _tableDefinitions != null && TableDefinitions.Count > 0; }
        }

        #region Conversion Methods
        public BaseTableLibrary GetTableLibrary(BaseTableLibrary tableLibrary)
        {
            tableLibrary = tableLibrary == null ? new BaseTableLibrary() : tableLibrary;
            if (ContainsTableDefinition)
            {
                tableLibrary.TableEntries = new Dictionary<string, BaseTableMetadata>();
                foreach (TableDefinition tableDefinition in TableDefinitions)
                {
                    var table = tableDefinition.GetTable();
                    if (table != null && tableLibrary.GetTableMetadataById(table.Id) == null)
                    {
                        var tableMetadata = new BaseTableMetadata();
                        tableMetadata.Id = table.Id;
                        tableMetadata.Name = table.Name;
                        tableMetadata.Type = table.Type;
                        tableMetadata.Table = table;
                        tableLibrary.TableEntries.Add(tableMetadata.Id, tableMetadata);
                    }
                }
            }
            return tableLibrary;
        }

        public static TableLibrary GetFromTableLibrary(BaseTableLibrary tableLibrary, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            TableLibrary rhapsodyTableLibrary = new TableLibrary();
            if (tableLibrary != null && tableLibrary.TableEntries != null)
            {
                rhapsodyTableLibrary.TableDefinitions = new List<TableDefinition>();
                foreach (KeyValuePair<string, BaseTableMetadata> tableEntry in tableLibrary.TableEntries)
                {
                    if (!string.IsNullOrEmpty(tableEntry.Key))
                    {
                        if (simpleSpecificationFilter == null ||
                            simpleSpecificationFilter.ContainsSelectedTableFilter(tableEntry.Key))
                        {
                            rhapsodyTableLibrary.TableDefinitions.Add(TableDefinition.GetFromTableMetadata(tableEntry.Value));
                        }
                    }
                }
            }
            return rhapsodyTableLibrary;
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
                Name = reader[XML_ATTRIBUTE_NAME];
                OrganizationName = reader[XML_ATTRIBUTE_ORGANIZATION_NAME];
                TableLibraryVersion = reader[XML_ATTRIBUTE_TABLE_LIBRARY_VERSION];
                Status = reader[XML_ATTRIBUTE_STATUS];
                TableLibraryIdentifier = reader[XML_ATTRIBUTE_TABLE_LIBRARY_IDENTIFIER];
                Description = reader[XML_ATTRIBUTE_DESCRIPTION];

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
                        if (reader.LocalName == XML_ELEMENT_TABLE_DEFINITION)
                        {
                            TableDefinition tableDefinition = new TableDefinition();
                            tableDefinition.ReadXml(reader);
                            TableDefinitions.Add(tableDefinition);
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
            if (!string.IsNullOrEmpty(Name))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Name));
            }
            if (!string.IsNullOrEmpty(OrganizationName))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_ORGANIZATION_NAME, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(OrganizationName));
            }
            if (!string.IsNullOrEmpty(TableLibraryVersion))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_LIBRARY_VERSION, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(TableLibraryVersion));
            }
            if (!string.IsNullOrEmpty(Status))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_STATUS, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Status));
            }
            if (!string.IsNullOrEmpty(TableLibraryIdentifier))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_TABLE_LIBRARY_IDENTIFIER, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(TableLibraryIdentifier));
            }
            if (!string.IsNullOrEmpty(Description))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Description));
            }
            if (ContainsTableDefinition)
            {
                foreach (TableDefinition tableDefinition in TableDefinitions)
                {
                    writer.WriteStartElement(XML_ELEMENT_TABLE_DEFINITION);
                    tableDefinition.WriteXml(writer);
                    writer.WriteEndElement();
                }
            }
        }
        #endregion
    }
}
