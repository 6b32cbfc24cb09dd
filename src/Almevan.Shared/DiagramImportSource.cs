/*
 * Describes where a diagram import comes from, either a data access connection or a file entry,
 * tagged with a source type and a generated identifier. Copying clones the connection and the
 * entry into new objects, so a copy can be changed on its own. Writing emits Id and SourceType
 * attributes. It then writes a DataAccessConnection child that includes its arguments, and a File
 * child whose text is either a library document Id or a local path. Reading passes the work to
 * DiagramReaderUtil and copies its result in.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class DiagramImportSource : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_SOURCE_TYPE = "SourceType";
        public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";

        public const string XML_ELEMENT_DATA_ACCESS_CONNECTION = "DataAccessConnection";
        public const string XML_ELEMENT_FILE = "File";

        public DiagramImportSource()
        {
            // Guid.ToString gives the hyphenated 36-character form. The copy constructor does not
            // run this and takes Id from the source instead.
            Id = Guid.NewGuid().ToString();
        }
        public DiagramImportSource(DiagramImportSourceType sourceType, OpenSaveEntry openEntry) : this()
        {
            SourceType = sourceType;
            OpenEntry = openEntry;
        }
        public DiagramImportSource(DataAccessConnection dataAccessConnection) : this()
        {
            // A source built from a connection is always typed as Messages.
            SourceType = DiagramImportSourceType.Messages;
            DataAccessConnection = dataAccessConnection;
        }
        public DiagramImportSource(DiagramImportSource copy)
        {
            CopyProperties(copy);
        }

        public string Id { get; set; }
        public DiagramImportSourceType SourceType { get; set; }
        public DataAccessConnection DataAccessConnection { get; set; }
        public OpenSaveEntry OpenEntry { get; set; }

        private void CopyProperties(DiagramImportSource copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                SourceType = copy.SourceType;
                // Null members of the source leave the matching members here untouched rather than
                // clearing them.
                if (copy.DataAccessConnection != null)
                {
                    DataAccessConnection = new DataAccessConnection(copy.DataAccessConnection);
                }
                if (copy.OpenEntry != null)
                {
                    OpenEntry = new OpenSaveEntry(copy.OpenEntry);
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            // Whatever DiagramReaderUtil returns is copied in, and a null result leaves the object
            // unchanged.
            var copy = DiagramReaderUtil.ReadDiagramImportSource(reader);
            CopyProperties(copy);
        }
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_SOURCE_TYPE, SourceType.ToString());

            if (DataAccessConnection != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DATA_ACCESS_CONNECTION);
                // Passing true includes the connection's arguments, which its default WriteXml
                // omits.
                DataAccessConnection.WriteXml(writer, true);
                writer.WriteEndElement();
            }

            if (OpenEntry != null)
            {
                writer.WriteStartElement(XML_ELEMENT_FILE);
                writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, OpenEntry.UseLibrary.ToString());
                // The UseLibrary attribute tells a reader how to take the element text: a library
                // document Id when true, otherwise the local full path.
                if (OpenEntry.UseLibrary)
                {
                    writer.WriteString(OpenEntry.LibraryFile.LibraryDocument.Id);
                }
                else
                {
                    writer.WriteString(OpenEntry.LocalFullName);
                }
                writer.WriteEndElement();
            }
        }
    }
}
