/*
 * Holds the list of update entries returned by a CheckForUpdate call and converts it to and from
 * XML. The list is created lazily. ReadXml appends one entry for each CheckForUpdate child and
 * skips other children. WriteXml writes the entries only when there is at least one.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.Utility.Interface
{
    /// <summary>
    /// Result for the CheckForUpdate call: the versions available for the application and its connectors.
    /// </summary>
    public class CheckForUpdateResult : CallResult, IXmlSerializable
    {
        public const string XML_ELEMENT_CHECK_FOR_UPDATE = "CheckForUpdate";

        private List<CheckForUpdateEntry> _checkForUpdates;

        /// <summary>
        /// Gets or sets the versions available.
        /// </summary>
        public List<CheckForUpdateEntry> CheckForUpdates
        {
            get
            {
                // Creating the list on first access means callers never get null, even after the
                // setter was given null.
                if (_checkForUpdates == null)
                {
                    _checkForUpdates = new List<CheckForUpdateEntry>();
                }
                return _checkForUpdates;
            }
            set
            {
                _checkForUpdates = value;
            }
        }

        #region IXmlSerializable implementation

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CHECK_FOR_UPDATE)
                        {
                            CheckForUpdateEntry checkForUpdateEntry = new CheckForUpdateEntry();
                            checkForUpdateEntry.ReadXml(reader);
                            // Entries are appended in document order to any already in the list,
                            // so reading into an instance that has entries keeps the old ones.
                            CheckForUpdates.Add(checkForUpdateEntry);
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

        public void WriteXml(XmlWriter writer)
        {
            // Checks the field rather than the property, so writing does not create an empty list.
            // An empty or null list writes no children and reads back as an empty list.
            if (_checkForUpdates != null && _checkForUpdates.Count > 0)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_CHECK_FOR_UPDATE, CheckForUpdates);
            }
        }

        #endregion
    }
}
