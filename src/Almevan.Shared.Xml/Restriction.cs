using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// The restriction class defines acceptable values for XML elements and attributes. Restrictions are constraints on the value.
    /// </summary>
    public class Restriction : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_BASE = "Base";
        public const string XML_ATTRIBUTE_TYPE = "Type";

        public Restriction()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="baseName">Initial base name</param>
        public Restriction(string baseName)
        {
            Base = baseName;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="copy">Instance to copy</param>
        public Restriction(Restriction copy)
        {
            if (copy != null)
            {
                Base = copy.Base;
            }
        }

        #region IXmlSerializable
        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            bool isEmptyElement = reader.IsEmptyElement;

            // Read xml attributes
            ReadXmlAttribute(reader);

            reader.ReadStartElement();
            
            if (isEmptyElement)
            {
                return;
            }
            for (; reader.MoveToContent() == XmlNodeType.Element;)
            {
                reader.Skip();
            }
            reader.ReadEndElement();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            WriteXmlAttribute(writer);
        }
        #endregion

        /// <summary>
        /// Get or Set the Base
        /// </summary>
        public string Base { get; set; }

        /// <summary>
        /// Get the Restriction Type
        /// </summary>
        public virtual RestrictionType Type
        {
            get
            {
                return RestrictionType.Simple;
            }
        }

        #region Helpers methods
        /// <summary>
        /// Read XML attribute from given reader
        /// </summary>
        /// <param name="reader">Reader from which to retrieve informations</param>
        protected void ReadXmlAttribute(XmlReader reader)
        {
            Base = reader[Restriction.XML_ATTRIBUTE_BASE];
        }

        /// <summary>
        /// Write XML attribute to given writer
        /// </summary>
        /// <param name="writer">Writer on which to write informations</param>
        protected void WriteXmlAttribute(XmlWriter writer)
        {
            writer.WriteAttributeString(Restriction.XML_ATTRIBUTE_BASE, Base);
            writer.WriteAttributeString(Restriction.XML_ATTRIBUTE_TYPE, Type.ToString());
        }
        #endregion
    }
}
