/*
 * Top-level conformance profile: two attributes plus up to four optional child sections, each
 * handled by its own IXmlSerializable type. GetFromMessageDefinition builds a profile from
 * definition objects. ReadXml and WriteXml pass control to each child type. Each child's WriteXml
 * writes only its content, so this class opens and closes the child's element around that call.
 * When reading, it creates a new child object for every matching child element.
 */
using Almevan.Connectors.HL7;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Connectors.MessagingWorkbench.ConformanceProfile
{
    public class HL7v2xConformanceProfile : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_HL7_VERSION = "HL7Version";
        public const string XML_ATTRIBUTE_PROFILE_TYPE = "ProfileType";
        public const string XML_ELEMENT_META_DATA = "MetaData";
        public const string XML_ELEMENT_ENCODINGS = "Encodings";
        public const string XML_ELEMENT_DYNAMIC_DEF = "DynamicDef";
        public const string XML_ELEMENT_HL7_V2X_STATIC_DEF = "HL7v2xStaticDef";

        public HL7v2xConformanceProfile()
        {
        }

        public HL7v2xConformanceProfile(string hl7Version, string profileType)
        {
            HL7Version = hl7Version;
            ProfileType = profileType;
        }

        public string HL7Version { get; set; }

        public string ProfileType { get; set; }

        public MetaData MetaData { get; set; }

        public Encodings Encodings { get; set; }

        public DynamicDef DynamicDef { get; set; }

        public HL7v2xStaticDef HL7v2xStaticDef { get; set; }

        /// <summary>
        /// Either argument for the version may be null. A null specification gives an empty
        /// HL7Version, and a null message definition gives a profile with attributes only, whose
        /// WriteXml then writes no child elements.
        /// </summary>
        public static HL7v2xConformanceProfile GetFromMessageDefinition(BaseMessageDefinition messageDefinition, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter )
        {
            var profile = new HL7v2xConformanceProfile(specificationDefinition != null ? specificationDefinition.HL7Version : string.Empty, "Implementation");
            if (messageDefinition != null)
            {
                // The encoding, the three acknowledgement values and the profile type are fixed
                // strings here; they are not taken from the definition objects.
                profile.Encodings = new Encodings("ER7");
                profile.DynamicDef = new DynamicDef("NE", "AL", "Deferred");
                profile.HL7v2xStaticDef = HL7v2xStaticDef.GetFromMessageDefinition(messageDefinition, specificationDefinition, simpleSpecificationFilter);
            }

            return profile;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                HL7Version = reader[XML_ATTRIBUTE_HL7_VERSION];
                ProfileType = reader[XML_ATTRIBUTE_PROFILE_TYPE];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // The loop dispatches on each child's local name. A repeated section replaces
                    // the earlier one, and unknown elements are skipped. It relies on each child's
                    // ReadXml to move past that child's own end tag, as Encodings and DynamicDef
                    // do, so that the next iteration starts on the following sibling.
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

                    // This is reached only after the loop stops on a node that is not an element,
                    // normally this element's end tag.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes only attributes and child elements; the caller must already have written this
        /// element's start tag.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Both attributes must be written before any child element is started, because an
            // XmlWriter does not accept attributes once element content has begun.
            writer.WriteAttributeString(XML_ATTRIBUTE_HL7_VERSION, HL7Version);
            writer.WriteAttributeString(XML_ATTRIBUTE_PROFILE_TYPE, ProfileType);

            // Sections that are null are left out. The rest are written in a fixed order:
            // MetaData, Encodings, DynamicDef, then HL7v2xStaticDef. ReadXml accepts them in any
            // order.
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
    }
}
