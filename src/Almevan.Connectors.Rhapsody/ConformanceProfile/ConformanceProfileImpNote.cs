/*
 * Holds one text value and stores it as the character content of its own XML element, read from
 * text or CDATA and always written back as a CDATA section. ReadXml consumes the whole element,
 * including an empty one, so the reader ends up past it.
 */
using Almevan.Connectors.HL7;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
   public class ImpNote : IXmlSerializable
   {
      #region Constructors  ---------------------------------
      public ImpNote()
      {
      }
      public ImpNote(string value)
      {
         Value = value;
      }
      #endregion Constructors

      public string Value { get; set; }

      #region IXmlSerializable Members

      public System.Xml.Schema.XmlSchema GetSchema()
      {
         return null;
      }

      public void ReadXml(System.Xml.XmlReader reader)
      {
         if (reader.MoveToContent() == XmlNodeType.Element)
         {
            // This has to be read before ReadStartElement moves past the start tag; an empty
            // element such as <ImpNote/> has no end tag to read.
            bool isEmptyElement = reader.IsEmptyElement;

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
               XmlNodeType xmlNodeType = reader.MoveToContent();
               if (xmlNodeType == XmlNodeType.CDATA || xmlNodeType == XmlNodeType.Text)
               {
                  Value = reader.ReadContentAsString();
               }
               else if (xmlNodeType != XmlNodeType.EndElement)
               {
                  // Non-text content is skipped whole and Value keeps its prior value.
                  reader.Skip();
               }
               reader.ReadEndElement();
            }
         }
      }

      public void WriteXml(System.Xml.XmlWriter writer)
      {
         // Only the content is written here; the caller writes the enclosing element's tags.
         writer.WriteCData(Value);
      }

      #endregion
   }
}
