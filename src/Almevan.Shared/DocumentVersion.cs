/*
 * Reads and writes one document version as attributes of a single XML element: name, version,
 * path, contributor, date and commit comment. WriteXml emits only attributes, and ReadXml takes
 * every value from them and skips any child elements it meets, so the attribute constants are the
 * shared format. Date goes out through DateUtil.StandardFormat and comes back through
 * DateUtil.TryParseWithStandardFormat, so the two must agree on that format.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    /// <summary>
    /// A version of a library document on the library server: its name, version, the path of its content, who committed it, when and with what comment.
    /// </summary>
    public class DocumentVersion : IXmlSerializable
    {
        #region CONSTANTS

        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_PATH = "Path";
        public const string XML_ATTRIBUTE_CONTRIBUTOR = "Contributor";
        public const string XML_ATTRIBUTE_DATE = "Date";
        public const string XML_ATTRIBUTE_COMMIT_COMMENT = "CommitComment";

        #endregion


        #region PROPERTIES

        public string Name { get; set; }

        public string Version { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// The user who committed the version.
        /// </summary>
        public string Contributor { get; set; }

        /// <summary>
        /// When the version was committed.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// The comment given with the commit.
        /// </summary>
        public string CommitComment { get; set; }

        #endregion


        #region METHODS

        /// <summary>
        /// Name is the text shown wherever this object is turned into a string; a null Name gives
        /// null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion


        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                // Attributes are read before ReadStartElement, which moves the reader past the
                // start tag and its attributes; a missing attribute reads as null.
                Name = reader[XML_ATTRIBUTE_NAME];
                Version = reader[XML_ATTRIBUTE_VERSION];
                Path = reader[XML_ATTRIBUTE_PATH];
                Contributor = reader[XML_ATTRIBUTE_CONTRIBUTOR];
                Date = DateUtil.TryParseWithStandardFormat(reader[XML_ATTRIBUTE_DATE]);
                CommitComment = reader[XML_ATTRIBUTE_COMMIT_COMMENT];
                reader.ReadStartElement();
                // An empty element has no end tag, so only a non-empty element is walked and
                // closed.
                if (!isEmpty)
                {
                    // This type reads nothing from child elements, so each one is skipped.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // A null property still writes the attribute, with empty text, so it reads back as an
            // empty string rather than null.
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteAttributeString(XML_ATTRIBUTE_PATH, Path);
            writer.WriteAttributeString(XML_ATTRIBUTE_CONTRIBUTOR, Contributor);
            // Date is always written, so a Date that was never set goes out as DateTime.MinValue
            // in the standard format.
            writer.WriteAttributeString(XML_ATTRIBUTE_DATE, Date.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMIT_COMMENT, CommitComment);
        }

        #endregion
    }
}
