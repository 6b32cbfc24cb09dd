/*
 * Describes a failure reported by the license server: an error type, an optional redirect URL and
 * replacement license key, and a list of connectors that were not authorized. These are layered on
 * the message and stack trace passed to ServiceFault. The scalar values travel as attributes of
 * the fault element, and each unauthorized connector travels as an UnauthorizedConnector child.
 * Base data is handled first in both directions.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.License.Interface
{
    public class ServerFault : ServiceFault, IXmlSerializable
    {
        #region Constructor

        public ServerFault()
        {
        }

        public ServerFault(string message, ServerExceptionType errorType) : base(message)
        {
            ErrorType = errorType;
        }

        /// <summary>
        /// A null unauthorizedConnectors list is stored as is, and the lazy getter then yields an
        /// empty list.
        /// </summary>
        public ServerFault(string message, string stackTrace, ServerExceptionType errorType, string redirectUrl, string newLicenseKey,
                            string latestVersionAvailable, List<ConnectorVersion> unauthorizedConnectors) : base(message, stackTrace)
        {
            ErrorType = errorType;
            RedirectUrl = redirectUrl;
            NewLicenseKey = newLicenseKey;
            LatestVersionAvailable = latestVersionAvailable;
            UnauthorizedConnectors = unauthorizedConnectors;
        }

        #endregion

        #region Properties

        public ServerExceptionType ErrorType { get; set; }
        public string RedirectUrl { get; set; }
        public string NewLicenseKey { get; set; }
        public string LatestVersionAvailable { get; set; }

        private List<ConnectorVersion> _unauthorizedConnectors;
        /// <summary>
        /// Created lazily. ContainsUnauthorizedConnector checks the backing field, so it does not
        /// allocate.
        /// </summary>
        public List<ConnectorVersion> UnauthorizedConnectors
        {
            get
            {
                if (_unauthorizedConnectors == null)
                {
                    _unauthorizedConnectors = new List<ConnectorVersion>();
                }
                return _unauthorizedConnectors;
            }
            set
            {
                _unauthorizedConnectors = value;
            }
        }
        public bool ContainsUnauthorizedConnector => _unauthorizedConnectors != null && UnauthorizedConnectors.Count > 0;

        #endregion

        #region Constants

        public const string XML_ATTRIBUTE_ERROR_TYPE = "ErrorType";
        public const string XML_ATTRIBUTE_REDIRECT_URL = "RedirectUrl";
        public const string XML_ATTRIBUTE_NEW_LICENSE_KEY = "NewLicenseKey";
        public const string XML_ELEMENT_UNAUTHORIZED_CONNECTOR = "UnauthorizedConnector";

        #endregion

        #region IXmlSerializable

        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;

                // Runs while the reader is still on the fault's start tag. The attribute reads
                // below and ReadStartElement depend on the reader still being there.
                base.ReadXml(reader);
                // ServerExceptionType.Other is passed to EnumUtil.TryParse as the fallback value
                // for the ErrorType attribute.
                ErrorType = EnumUtil.TryParse(reader[XML_ATTRIBUTE_ERROR_TYPE], ServerExceptionType.Other);
                // Absent attributes read as null, which matches WriteXml, since it omits these two
                // when they are null or empty.
                RedirectUrl = reader[XML_ATTRIBUTE_REDIRECT_URL];
                NewLicenseKey = reader[XML_ATTRIBUTE_NEW_LICENSE_KEY];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Only UnauthorizedConnector children are collected, appended to any
                        // entries already in the list. All other children are skipped.
                        if (reader.LocalName == XML_ELEMENT_UNAUTHORIZED_CONNECTOR)
                        {
                            ConnectorVersion connectorVersion = new ConnectorVersion();
                            connectorVersion.ReadXml(reader);
                            UnauthorizedConnectors.Add(connectorVersion);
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

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            // ErrorType is always written, by its enum name, so ReadXml can recover it.
            writer.WriteAttributeString(XML_ATTRIBUTE_ERROR_TYPE, ErrorType.ToString());

            // Empty strings are dropped as well as null, so an empty RedirectUrl or NewLicenseKey
            // reads back as null.
            if (!string.IsNullOrEmpty(RedirectUrl))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_REDIRECT_URL, RedirectUrl);
            }

            if (!string.IsNullOrEmpty(NewLicenseKey))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_NEW_LICENSE_KEY, NewLicenseKey);
            }

            // No element is written for an empty list, and the lazy getter turns that back into an
            // empty list on reading.
            if(ContainsUnauthorizedConnector)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_UNAUTHORIZED_CONNECTOR, UnauthorizedConnectors);
            }
        }

        #endregion
    }
}
