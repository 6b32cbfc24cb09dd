/*
 * Describes one failed diagram action: the id of the element it concerned, an error type and,
 * optionally, a last-modified date. It serializes as a single element whose data lives only in
 * attributes. ReadXml parses the error type and date from attribute text and skips any child
 * content, and WriteXml leaves the date out when it is DateTime.MinValue.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class DiagramActionError : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ELEMENT_ID = "ElementId";
        public const string XML_ATTRIBUTE_ERROR_TYPE = "ErrorType";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";

        #region Constructor

        public DiagramActionError()
        {
        }

        public DiagramActionError(string elementId, DiagramActionErrorType errorType)
        {
            ElementId = elementId;
            ErrorType = errorType;
        }

        /// <summary>
        /// Adds a last-modified date to the two-argument form; without it LastModifiedDate stays
        /// DateTime.MinValue, which WriteXml treats as unset.
        /// </summary>
        public DiagramActionError(string elementId, DiagramActionErrorType errorType, DateTime lastModifiedDate)
            : this(elementId, errorType)
        {
            LastModifiedDate = lastModifiedDate;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the element id
        /// </summary>
        public string ElementId { get; set; }

        /// <summary>
        /// Gets or sets the error type
        /// </summary>
        public DiagramActionErrorType ErrorType { get; set; }

        /// <summary>
        /// Gets or sets the last modifed date
        /// </summary>
        public DateTime LastModifiedDate { get; set; }

        #endregion

        #region IXmlSerializable Method

        public XmlSchema GetSchema()
        {
            return null;
        }
        /// <summary>
        /// Reads the value from an Xml document
        /// </summary>
        /// <param name="reader">Xml reader</param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Taken before ReadStartElement, because a self-closing element has no children or
                // end tag to read.
                var isEmpty = reader.IsEmptyElement;
                ElementId = reader[XML_ATTRIBUTE_ELEMENT_ID];
                // NotFound is passed to EnumUtil.TryParse as the value to use for a missing or
                // unrecognised ErrorType attribute.
                ErrorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ERROR_TYPE], DiagramActionErrorType.NotFound);
                // Parsed with the same standard format that WriteXml uses, so a written date reads
                // back at that format's precision.
                LastModifiedDate = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_LAST_MODIFIED_DATE]);

                // Read open document tag
                reader.ReadStartElement();

                if (!isEmpty)
                {

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Child elements carry nothing for this type and are skipped, so
                        // ReadEndElement lands on this element's end tag.
                        reader.Skip();
                    }
                    // Read end
                    reader.ReadEndElement();
                }

            }
        }
        /// <summary>
        /// Writes the value in an XML document.
        /// </summary>
        /// <param name="writer">XML writer</param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ELEMENT_ID, ElementId);
            writer.WriteAttributeString(XML_ATTRIBUTE_ERROR_TYPE, ErrorType.ToString());
            // DateTime.MinValue stands for no date, so the attribute is omitted rather than
            // written as the minimum date.
            if (LastModifiedDate != DateTime.MinValue)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, LastModifiedDate.ToString(DateUtil.StandardFormat));
            }
        }

        #endregion

    }
}
