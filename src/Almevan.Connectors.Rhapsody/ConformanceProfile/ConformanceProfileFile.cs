/*
 * Represents the root element of an HL7 v2 conformance profile. It holds HL7Version and
 * ProfileType attributes plus optional MetaData, Encodings, DynamicDef and HL7v2xStaticDef
 * children. GetFromMessageDefinition builds a profile from a message definition and hands the
 * message structure to HL7v2xStaticDef. ReadXml and WriteXml load and save the element through
 * IXmlSerializable, and each child object reads or writes its own contents.
 */
using Almevan.Connectors.HL7;

using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody.ConformanceProfile
{
   public class HL7v2xConformanceProfile : IXmlSerializable
   {
      #region Constructors  ---------------------------------
      public HL7v2xConformanceProfile()
      {
      }
      public HL7v2xConformanceProfile(string hl7Version, string profileType)
      {
         HL7Version = hl7Version;
         ProfileType = profileType;
      }
      #endregion  ---------------------------------
      #region Constants ---------------------------------
      public const string XML_ATTRIBUTE_HL7_VERSION = "HL7Version";
      public const string XML_ATTRIBUTE_PROFILE_TYPE = "ProfileType";
      public const string XML_ELEMENT_META_DATA = "MetaData";
      public const string XML_ELEMENT_ENCODINGS = "Encodings";
      public const string XML_ELEMENT_DYNAMIC_DEF = "DynamicDef";
      public const string XML_ELEMENT_HL7_V2X_STATIC_DEF = "HL7v2xStaticDef";
      #endregion ---------------------------------
      #region Public Properties ---------------------------------
      public string HL7Version { get; set; }

      public string ProfileType { get; set; }

      public MetaData MetaData { get; set; }

      public Encodings Encodings { get; set; }

      public DynamicDef DynamicDef { get; set; }

      public HL7v2xStaticDef HL7v2xStaticDef { get; set; }
      #endregion Public Properties

      /// <summary>
      /// ProfileType is always "Constrainable", and HL7Version is empty when the specification is
      /// null. With a null message, only those two attributes are set. Otherwise fixed Encodings
      /// and DynamicDef values are added, and the static definition is built from the message.
      /// MetaData is never set here, so a profile built this way is written without a MetaData
      /// element.
      /// </summary>
      public static HL7v2xConformanceProfile GetFromMessageDefinition(BaseMessageDefinition messageDefinition, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
      {
         HL7v2xConformanceProfile conformanceProfile = new HL7v2xConformanceProfile(specificationDefinition != null ? specificationDefinition.HL7Version : string.Empty, "Constrainable");

         if (messageDefinition != null)
         {
            conformanceProfile.Encodings = new Encodings("ER7");
            conformanceProfile.DynamicDef = new DynamicDef("NE", "AL", "Deferred");
            // The filter is passed on unchanged; in Field it decides which table references are
            // kept.
            conformanceProfile.HL7v2xStaticDef = HL7v2xStaticDef.GetFromMessageDefinition(messageDefinition, specificationDefinition, simpleSpecificationFilter);
         }

         return conformanceProfile;
      }

      #region IXmlSerializable Members

      public System.Xml.Schema.XmlSchema GetSchema()
      {
         return null;
      }

      /// <summary>
      /// Follows the same pattern as the other profile elements. Attributes and the empty-element
      /// flag are read before ReadStartElement, and unknown children are skipped. A repeated child
      /// element replaces the one read before it.
      /// </summary>
      public void ReadXml(System.Xml.XmlReader reader)
      {
         if (reader.MoveToContent() == XmlNodeType.Element)
         {
            bool isEmptyElement = reader.IsEmptyElement;

            HL7Version = reader[XML_ATTRIBUTE_HL7_VERSION];
            ProfileType = reader[XML_ATTRIBUTE_PROFILE_TYPE];

            reader.ReadStartElement();

            if (!isEmptyElement)
            {
               while (reader.MoveToContent() == XmlNodeType.Element)
               {
                  if (reader.LocalName == XML_ELEMENT_META_DATA)
                  {
                     MetaData = new MetaData();
                     MetaData.ReadXml(reader);
                  }
                  else if (reader.LocalName == XML_ELEMENT_ENCODINGS)
                  {
                     Encodings = new Encodings();
                     Encodings.ReadXml(reader);
                  }
                  else if (reader.LocalName == XML_ELEMENT_DYNAMIC_DEF)
                  {
                     DynamicDef = new DynamicDef();
                     DynamicDef.ReadXml(reader);
                  }
                  else if (reader.LocalName == XML_ELEMENT_HL7_V2X_STATIC_DEF)
                  {
                     HL7v2xStaticDef = new HL7v2xStaticDef();
                     HL7v2xStaticDef.ReadXml(reader);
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

      /// <summary>
      /// The two attributes are always written. Each child is written only when set, in the fixed
      /// order MetaData, Encodings, DynamicDef, HL7v2xStaticDef, whatever order they were read in.
      /// The caller opens and closes the profile element.
      /// </summary>
      public void WriteXml(System.Xml.XmlWriter writer)
      {
         writer.WriteAttributeString(XML_ATTRIBUTE_HL7_VERSION, HL7Version);
         writer.WriteAttributeString(XML_ATTRIBUTE_PROFILE_TYPE, ProfileType);

         if (MetaData != null)
         {
            writer.WriteStartElement(XML_ELEMENT_META_DATA);
            MetaData.WriteXml(writer);
            writer.WriteEndElement();
         }

         if (Encodings != null)
         {
            writer.WriteStartElement(XML_ELEMENT_ENCODINGS);
            Encodings.WriteXml(writer);
            writer.WriteEndElement();
         }

         if (DynamicDef != null)
         {
            writer.WriteStartElement(XML_ELEMENT_DYNAMIC_DEF);
            DynamicDef.WriteXml(writer);
            writer.WriteEndElement();
         }

         if (HL7v2xStaticDef != null)
         {
            writer.WriteStartElement(XML_ELEMENT_HL7_V2X_STATIC_DEF);
            HL7v2xStaticDef.WriteXml(writer);
            writer.WriteEndElement();
         }  
      }

      #endregion
   }
}
