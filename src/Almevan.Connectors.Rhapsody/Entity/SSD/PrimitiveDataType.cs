/*
 * Maps a primitive data type entry to and from XML. ReadXml takes seven attributes from the start
 * tag, then walks the child elements, storing a trimmed Description and handing an
 * AllowedSeparators block to SetAllowedSeparators, which collects trimmed Separator values into
 * the list. WriteXml emits the attributes, omitting the two escape-character ones when they are
 * null or empty, then writes Description through XmlUtil and the separator block. All values are
 * kept as strings and are not parsed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

// ReSharper disable VirtualMemberNeverOverridden.Global - For a base class exposed in an internal API, we don't need to worry about overriding.
// ReSharper disable PropertyCanBeMadeInitOnly.Global - For a simple class, we don't need to worry about this.

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    /// <summary>
    /// Models a primitive data type item in the SSD which will be contained within a Component object.
    /// </summary>
    public class PrimitiveDataType : IXmlSerializable
    {
        #region XML Attributes
        private readonly string XML_ATTRIBUTE_NAME = "Name";

        private readonly string XML_ATTRIBUTE_BASE_TYPE = "BaseType";

        private readonly string XML_ATTRIBUTE_NO_VALIDATE = "NoValidate";

        private readonly string XML_ATTRIBUTE_REGEXP = "RegExp";

        private readonly string XML_ATTRIBUTE_USES_ESCAPE_CHARACTERS = "UsesEscapeCharacters";

        private readonly string XML_ATTRIBUTE_START_ESCAPE_CHARACTER = "StartEscapeCharacter";

        private readonly string XML_ATTRIBUTE_END_ESCAPE_CHARACTER = "EndEscapeCharacter";
        #endregion

        #region XML Elements
        private const string XML_ELEMENT_DESCRIPTION = "Description";

        private const string XML_ELEMENT_ALLOWED_SEPARATORS = "AllowedSeparators";

        private const string XML_ELEMENT_SEPARATOR = "Separator";
        #endregion

        #region Public Properties
        public string Name { get; set; }

        public string BaseType { get; set; }

        public string NoValidate { get; set; }

        public string RegExp { get; set; }

        public string UsesEscapeCharacters { get; set; }

        public string StartEscapeCharacter { get; set; }

        public string EndEscapeCharacter { get; set; }

        public string Description { get; set; }

        public List<string> AllowedSeparators { get; set; } = new List<string>();

        #endregion

        #region IXmlSerializable methods
        public XmlSchema GetSchema()
        { return null; }

        public void ReadXml(XmlReader reader)
        {
            // If the reader is not on an element, nothing is consumed and the object is left
            // unchanged.
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Saved before ReadStartElement moves the reader on, because a self-closing element
            // has no children and no end tag to read.
            bool isEmptyElement = reader.IsEmptyElement;

            // Each attribute is read from the start tag while the reader is still on it, and
            // absent attributes become null.
            Name = reader[XML_ATTRIBUTE_NAME];
            BaseType = reader[XML_ATTRIBUTE_BASE_TYPE];
            NoValidate = reader[XML_ATTRIBUTE_NO_VALIDATE];
            RegExp = reader[XML_ATTRIBUTE_REGEXP];
            UsesEscapeCharacters = reader[XML_ATTRIBUTE_USES_ESCAPE_CHARACTERS];
            StartEscapeCharacter = reader[XML_ATTRIBUTE_START_ESCAPE_CHARACTER];
            EndEscapeCharacter = reader[XML_ATTRIBUTE_END_ESCAPE_CHARACTER];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            // Each case must move the reader past its element, otherwise this loop would not
            // advance. ReadElementContentAsString and Skip do so, and SetAllowedSeparators
            // consumes through the block's end tag. The loop stops at the parent's end tag, which
            // ReadEndElement then consumes.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                switch (reader.LocalName)
                {
                    case XML_ELEMENT_DESCRIPTION:
                        Description = reader.ReadElementContentAsString().Trim();
                        break;

                    case XML_ELEMENT_ALLOWED_SEPARATORS:
                        // Separators are appended to the existing list, so several
                        // AllowedSeparators blocks, or a second read into the same instance,
                        // accumulate entries.
                        SetAllowedSeparators(reader);
                        break;

                    default:
                        reader.Skip();
                        break;
                }
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // These five attributes are written even when their property is null. Only the
            // escape-character attributes below are conditional.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_BASE_TYPE, BaseType);
            writer.WriteAttributeString(XML_ATTRIBUTE_NO_VALIDATE, NoValidate);
            writer.WriteAttributeString(XML_ATTRIBUTE_REGEXP, RegExp);
            writer.WriteAttributeString(XML_ATTRIBUTE_USES_ESCAPE_CHARACTERS, UsesEscapeCharacters);

            if (!string.IsNullOrEmpty(StartEscapeCharacter))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_START_ESCAPE_CHARACTER, StartEscapeCharacter);
            }

            if (!string.IsNullOrEmpty(EndEscapeCharacter))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_END_ESCAPE_CHARACTER, EndEscapeCharacter);
            }

            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_DESCRIPTION, Description);

            // The wrapper element and its Separator children are written only when the IsNotEmpty
            // check passes for the list.
            if (AllowedSeparators.IsNotEmpty())
            {
                writer.WriteStartElement(XML_ELEMENT_ALLOWED_SEPARATORS);
                XmlUtil.WriteStringEnumerable(writer, XML_ELEMENT_SEPARATOR, AllowedSeparators);
                writer.WriteEndElement();
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Expects the reader on the AllowedSeparators start tag and leaves it after that element,
        /// so the caller's loop resumes at the next sibling. Elements other than Separator inside
        /// the block are skipped.
        /// </summary>
        private void SetAllowedSeparators(XmlReader reader)
        {
            bool isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEPARATOR)
                {
                    AllowedSeparators.Add(reader.ReadElementContentAsString().Trim());
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }
        #endregion
    }
}
