/*
 * Maps a length restriction to and from an XML element whose Length, MinLength and MaxLength
 * attributes are each optional, on top of the shared attributes handled by the Restriction base.
 * ReadXml and WriteXml pair up so that an absent or empty attribute becomes a null property and a
 * null property writes no attribute, keeping the unset state through a round trip. Any child
 * elements are skipped on read.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class RestrictionLength : Restriction, IXmlSerializable
    {
        public const string XML_ATTRIBUTE_LENGTH = "Length";
        public const string XML_ATTRIBUTE_MIN_LENGTH = "MinLength";
        public const string XML_ATTRIBUTE_MAX_LENGTH = "MaxLength";

        #region Constructors

        public RestrictionLength()
        {
        }

        public RestrictionLength(string baseName) : base(baseName)
        { 
        }

        /// <summary>
        /// Copies the three bounds from copy; when copy is null they stay null.
        /// </summary>
        public RestrictionLength(RestrictionLength copy) : base(copy)
        {
            if (copy != null)
            {
                Length = copy.Length;
                MinLength = copy.MinLength;
                MaxLength = copy.MaxLength;
            }
        }

        #endregion

        #region Properties

        public override RestrictionType Type => RestrictionType.Length;

        public int? Length
        {
            get;
            set;
        }

        public int? MinLength
        {
            get;
            set;
        }

        public int? MaxLength
        {
            get;
            set;
        }

        #endregion

        #region IXmlSerializable Members

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves the reader, since afterwards it no longer
                // describes this element; an element written as <X/> has no end tag to read.
                var isEmptyElement = reader.IsEmptyElement;

                // Read attributes
                ReadXmlAttribute(reader);
                // Attributes are read while the reader is still on the start tag. MinLength and
                // MaxLength are parsed as double and then cast to int, which truncates: a helper
                // result of 2.9 becomes 2.
                Length = String.IsNullOrEmpty(reader[XML_ATTRIBUTE_LENGTH])
                    ? null as int?
                    : FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_LENGTH], 0);

                MinLength = String.IsNullOrEmpty(reader[XML_ATTRIBUTE_MIN_LENGTH])
                    ? null as int?
                    : (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MIN_LENGTH], 0);

                MaxLength = String.IsNullOrEmpty(reader[XML_ATTRIBUTE_MAX_LENGTH])
                    ? null as int?
                    : (int)FormatUtil.TryParseDouble(reader[XML_ATTRIBUTE_MAX_LENGTH], 0);

                // Go to content
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Skip element
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Write attributes
            WriteXmlAttribute(writer);
            // Only attributes are written here; the caller writes the element's start and end
            // tags.
            if (Length.HasValue)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LENGTH, Length.Value.ToString());
            }
            if (MinLength.HasValue)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MIN_LENGTH, MinLength.Value.ToString());
            }
            if (MaxLength.HasValue)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAX_LENGTH, MaxLength.Value.ToString());
            }
        }

        #endregion
    }
}
