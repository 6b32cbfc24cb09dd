/*
 * Fills a Separator from its XML element: eight attributes are copied as strings, and any child
 * elements are skipped.
 */
using System.Xml;

namespace Almevan.Connectors.Rhapsody.Entity.SSD
{
    /// <summary>
    /// Reading part of a separator of the message set of the SSD (the counterpart of its WriteXml).
    /// </summary>
    public partial class Separator
    {
        #region IXmlSerializable

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            // Taken before ReadStartElement moves off the start tag; a self-closing element has no
            // end tag, so it returns before ReadEndElement.
            bool isEmptyElement = reader.IsEmptyElement;

            // Each value is kept as the raw attribute text, and an absent attribute sets its
            // property to null.
            SeparatorName = reader[XML_ATTRIBUTE_SEPARATOR_NAME];
            Value = reader[XML_ATTRIBUTE_VALUE];
            Replacement = reader[XML_ATTRIBUTE_REPLACEMENT];
            Type = reader[XML_ATTRIBUTE_TYPE];
            Usage = reader[XML_ATTRIBUTE_USAGE];
            FieldPath = reader[XML_ATTRIBUTE_FIELD_PATH];
            Pos = reader[XML_ATTRIBUTE_POS];
            MultipleValues = reader[XML_ATTRIBUTE_MULTIPLE_VALUE];

            reader.ReadStartElement();

            if (isEmptyElement)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.Skip();
            }

            reader.ReadEndElement();
        }

        #endregion
    }
}
