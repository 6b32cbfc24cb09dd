/*
 * Holds one date/time type definition: a name, a description, a required-fields flag and an
 * ordered list of mask strings. It reads and writes itself as XML through IXmlSerializable. Masks
 * become repeated mask elements in list order, and ReadXml appends each one back in document
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Almevan.Shared.Util;
using Almevan.Connectors.Iguana.UI.Presentation.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    [XmlRoot(ElementName = "date_time")]
    public class ConfigDateTime : IXmlSerializable
    {
        #region Private Variables

        private List<String> _masks;

        #endregion

        #region Public Properties

        public String Name { get; set; }
        public String Description { get; set; }
        public bool FieldsRequired { get; set; }
        /// <summary>
        /// Never returns null, because the getter creates an empty list when none is set. ReadXml
        /// appends to it, so reading into an instance that already has masks keeps the old ones.
        /// </summary>
        public List<String> Masks
        {
            get
            {
                if (_masks == null)
                {
                    _masks = new List<String>();
                }
                return _masks;
            }
            set
            {
                _masks = value;
            }
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;

        }

        /// <summary>
        /// Deserializes an ConfigDateTime object from the provided reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // The name attribute is read while the reader is still on the date_time start tag,
            // before reader.Read moves into the content.
            this.Name = reader["name"];

            if (!reader.IsEmptyElement)
            {
                // skip root element
                reader.Read();
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "description")
                    {
                        this.Description = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "fields_required")
                    {
                        FieldsRequired = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "mask")
                    {
                        // Each mask element adds one entry, so duplicate masks are kept, and their
                        // order follows the document.
                        this.Masks.Add(reader.ReadElementString());
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Serializes an ConfigDateTime object into XML.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("name", this.Name);
            writer.WriteElementString("description", this.Description);
            writer.WriteElementString("fields_required", WriterUtil.GetString(this.FieldsRequired));
            // One mask element is written per entry, and an empty list writes none.
            foreach (String item in this.Masks)
            {
                writer.WriteElementString("mask", item);
            }
        }

        #endregion
    }
}
