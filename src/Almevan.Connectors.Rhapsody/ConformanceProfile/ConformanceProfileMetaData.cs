/*
 * Holds profile metadata as five string attributes: name, organization name, version, status and
 * topics. ReadXml reads them from a single element and discards any child elements. WriteXml
 * writes only the attributes and no children.
 */
using System;

using Almevan.Connectors.HL7;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
   public class MetaData : IXmlSerializable
   {
      #region Constants ---------------------------------
      public const string XML_ATTRIBUTE_NAME = "Name";
      public const string XML_ATTRIBUTE_ORG_NAME = "OrgName";
      public const string XML_ATTRIBUTE_VERSION = "Version";
      public const string XML_ATTRIBUTE_STATUS = "Status";
      public const string XML_ATTRIBUTE_TOPICS = "Topics";
      #endregion ---------------------------------

      #region Constructors  ---------------------------------
      public MetaData()
      {
      }
      public MetaData(string name)
      {
         Name = name;
      }
      #endregion Constructors

      public string Name { get; set; }

      public string OrgName { get; set; }

      public string Version { get; set; }

      public string Status { get; set; }

      public string Topics { get; set; }

      #region IXmlSerializable Members

      public System.Xml.Schema.XmlSchema GetSchema()
      {
         return null;
      }

      /// <summary>
      /// An attribute that is missing reads as null from the reader indexer. The saved empty flag
      /// keeps ReadEndElement from being called on a self-closing element. Every child element is
      /// skipped, so the reader ends just past this element.
      /// </summary>
      public void ReadXml(System.Xml.XmlReader reader)
      {
         if (reader.MoveToContent() == XmlNodeType.Element)
         {
            bool isEmptyElement = reader.IsEmptyElement;

            Name = reader[XML_ATTRIBUTE_NAME];
            OrgName = reader[XML_ATTRIBUTE_ORG_NAME];
            Version = reader[XML_ATTRIBUTE_VERSION];
            Status = reader[XML_ATTRIBUTE_STATUS];
            Topics = reader[XML_ATTRIBUTE_TOPICS];

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
               while (reader.MoveToContent() == XmlNodeType.Element)
               {
                    reader.Skip();
               }
               reader.ReadEndElement();
            }
         }
      }

      /// <summary>
      /// All five attributes are written exactly as stored, without the GetSanitizedName step that
      /// other profile elements apply to names. The caller opens and closes the MetaData element
      /// around this call.
      /// </summary>
      public void WriteXml(System.Xml.XmlWriter writer)
      {
         writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
         writer.WriteAttributeString(XML_ATTRIBUTE_ORG_NAME, OrgName);
         writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
         writer.WriteAttributeString(XML_ATTRIBUTE_STATUS, Status);
         writer.WriteAttributeString(XML_ATTRIBUTE_TOPICS, Topics);
      }

      #endregion
   }
}
