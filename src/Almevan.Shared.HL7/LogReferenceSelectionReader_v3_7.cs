/*
 * Reads a LogReferenceSelection from XML. A FileMessages child becomes a fresh list filled with
 * FileEntry objects, and a DataAccessConnection child becomes a new connection that parses itself
 * through its own ReadXml. Other children are skipped. A self-closing or childless root returns an
 * object in which this code has set neither property.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared.HL7
{
    public class LogReferenceSelectionReader_v3_7 : ILogReferenceSelectionReader
    {
        #region Constants

        public const string XML_ELEMENT_FILE_MESSAGES = "FileMessages";
        public const string XML_ELEMENT_FILE_ENTRY = "FileEntry";
        public const string XML_ELEMENT_DATA_ACCESS_CONNECTION = "DataAccessConnection";

        #endregion

        #region Methods

        public LogReferenceSelection ReadLogReferenceSelection(XmlReader reader)
        {
            LogReferenceSelection result = new LogReferenceSelection();
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILE_MESSAGES)
                        {
                            // The list is created here because ReadFileMessages adds to
                            // result.FileMessages without creating it. A second FileMessages
                            // element replaces the earlier list instead of appending to it.
                            result.FileMessages = new List<FileEntry>();
                            ReadFileMessages(reader, result);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DATA_ACCESS_CONNECTION)
                        {
                            // The loop needs ReadXml to leave the reader past this element;
                            // otherwise MoveToContent would return the same node on the next pass.
                            result.DataAccessConnection = new DataAccessConnection();
                            (result.DataAccessConnection).ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
                }
            }
            return result;
        }

        /// <summary>
        /// result.FileMessages must be non-null whenever the element holds FileEntry children. Only
        /// FileEntry children are kept, in document order, and each one parses itself through
        /// FileEntry.ReadXml.
        /// </summary>
        public void ReadFileMessages(XmlReader reader, LogReferenceSelection result)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_FILE_ENTRY)
                        {
                            FileEntry fileEntry = new FileEntry();
                            fileEntry.ReadXml(reader);
                            result.FileMessages.Add(fileEntry);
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

        #endregion
    }
}
