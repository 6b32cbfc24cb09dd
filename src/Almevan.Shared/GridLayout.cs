using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Grid layout.
    /// </summary>
    public class GridLayout : IXmlSerializable
    {
        #region Fields
        private const string XML_ATTRIBUTE_GUID = "Guid";
        private const string XML_ELEMENT_LAYOUT = "Layout";
        #endregion

        #region Properties

        /// <summary>
        /// GUID.
        /// </summary>
        public string Guid { get; private set; }

        /// <summary>
        /// Layout.
        /// </summary>
        public byte[] Layout { get; private set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Almevan.Shared.GridLayout" /> class.
        /// </summary>
        public GridLayout()
        {
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Almevan.Shared.GridLayout" /> class.
        /// </summary>
        /// <param name="guid">GUID.</param>
        /// <param name="layout">Layout.</param>
        public GridLayout(string guid, byte[] layout)
        {
            Guid = guid;
            Layout = layout;
        }
        #endregion

        #region XML Serialization
        /// <summary>
        /// This method is reserved and should not be used. When implementing
        /// the IXmlSerializable interface, you should return null
        /// (Nothing in Visual Basic) from this method, and instead, if
        /// specifying a custom schema is required, apply the
        /// <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute" />
        /// to the class.
        /// </summary>
        /// <returns>An <see cref="T:XmlSchema" /> that describes the XML representation
        /// of the object that is produced by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)" />
        /// method and consumed by the
        /// <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)" />
        /// method.</returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The
        /// <see cref="T:System.Xml.XmlReader" /> stream from which the object
        /// is deserialized.</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var empty = reader.IsEmptyElement;
                Guid = reader[XML_ATTRIBUTE_GUID];

                reader.ReadStartElement();

                if (!empty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LAYOUT)
                        {
                            Layout = Convert.FromBase64String(reader.ReadElementContentAsString());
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
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The
        /// <see cref="T:System.Xml.XmlWriter" /> stream to which the object is
        /// serialized.
        /// </param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_GUID, Guid);
            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_LAYOUT, Convert.ToBase64String(Layout));
        }
        #endregion
    }
}
