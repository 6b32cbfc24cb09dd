using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.Rhapsody.Table
{
    public class TableElement : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_CODE = "Code";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_SOURCE = "Source";

        public string Code { get; set; }

        public string DisplayName { get; set; }

        public string Source { get; set; }

        #region Conversion Methods
        public BaseTableEntry GetTableEntry()
        {
            BaseTableEntry baseTableEntry = new BaseTableEntry();
            baseTableEntry.Value = Code;
            baseTableEntry.Description = DisplayName;
            return baseTableEntry;
        }

        public static TableElement GetFromTableEntry(BaseTableEntry tableEntry)
        {
            var tableElement = new TableElement();
            if (tableEntry != null)
            {
                tableElement.Code = tableEntry.Value;
                tableElement.DisplayName = tableEntry.Description;
            }
            return tableElement;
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
                Code = reader[XML_ATTRIBUTE_CODE];
                DisplayName = reader[XML_ATTRIBUTE_DISPLAY_NAME];
                Source = reader[XML_ATTRIBUTE_SOURCE];
                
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
                        // In the case of an unknown tag, skip it
                        reader.Skip();
                    }
                    // Reached the closing tag
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CODE, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Code));
            if (!string.IsNullOrEmpty(DisplayName))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(DisplayName));
            }
            if (!string.IsNullOrEmpty(Source))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_SOURCE, Connectors.Rhapsody.Util.DefinitionUtil.GetSanitizedName(Source));
            }
        }
        #endregion
    }
}
