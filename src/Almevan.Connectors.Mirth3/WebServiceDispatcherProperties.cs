/*
 * Maps a web service dispatcher's settings to and from XML. These are class and version
 * attributes, a nested queueConnectorProperties element, scalar text elements for endpoint,
 * credentials, envelope and flags, and four string lists, each wrapped in its own element of
 * string children. ReadXml dispatches on each child's local name, so children may come in any
 * order and unknown ones are skipped. WriteXml emits a fixed order and leaves out any list that is
 * empty, using the Contains check that pairs with each lazily created list.
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class WebServiceDispatcherProperties : IConnectorProperties
    {
        /// <summary>
        /// Attributes on the enclosing element, read from its start tag and written before any
        /// child.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_WSDL_URL = "wsdlUrl";
        public const string XML_ELEMENT_SERVICE = "service";
        public const string XML_ELEMENT_PORT = "port";
        public const string XML_ELEMENT_OPERATION = "operation";
        public const string XML_ELEMENT_USE_AUTHENTICATION = "useAuthentication";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_ENVELOPE = "envelope";
        public const string XML_ELEMENT_ONE_WAY = "oneWay";
        public const string XML_ELEMENT_USE_MTOM = "useMtom";
        public const string XML_ELEMENT_ATTACHMENT_NAMES = "attachmentNames";
        public const string XML_ELEMENT_ATTACHMENT_CONTENTS = "attachmentContents";
        public const string XML_ELEMENT_ATTACHMENT_TYPES = "attachmentTypes";
        public const string XML_ELEMENT_SOAP_ACTION = "soapAction";
        public const string XML_ELEMENT_WSDL_CACHE_ID = "wsdlCacheId";
        public const string XML_ELEMENT_WSDL_OPERATIONS = "wsdlOperations";
        /// <summary>
        /// Child element name used for every item in all four lists.
        /// </summary>
        public const string XML_ELEMENT_STRING = "string";

        /// <summary>
        /// Each backing list stays null until its property getter runs or a list is assigned; the
        /// Contains checks rely on seeing that null.
        /// </summary>
        private List<string> _attachmentNames;
        private List<string> _attachmentContents;
        private List<string> _attachmentTypes;
        private List<string> _wsdlOperations;

        #region IConnectorProperties Members

        /// <summary>
        /// Fixed to WEBSERVICESENDER, independent of the XML content.
        /// </summary>
        public BaseDataflowSegmentItemType Type
        {
            get { return BaseDataflowSegmentItemType.WEBSERVICESENDER; }
        }

        #endregion

        public string Class { get; set; }

        public string Version { get; set; }

        public string WsdlUrl { get; set; }

        public string Service { get; set; }

        public string Port { get; set; }

        public string Operation { get; set; }

        /// <summary>
        /// Read through TryParseBool and written with bool.ToString, which produces "True" or
        /// "False"; OneWay and UseMtom are handled the same way.
        /// </summary>
        public bool UseAuthentication { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Envelope { get; set; }

        public bool OneWay { get; set; }

        public bool UseMtom { get; set; }

        public string SoapAction { get; set; }

        public string WsdlCacheId { get; set; }

        /// <summary>
        /// Null on a new instance until a queueConnectorProperties element is read or a value is
        /// assigned.
        /// </summary>
        public QueueConnectorProperties QueueConnectorProperties { get; set; }

        /// <summary>
        /// The getter creates an empty list on first access, so callers can Add without a null
        /// check; assigning null returns the property to that state.
        /// </summary>
        public List<string> AttachmentNames
        {
            get
            {
                if (_attachmentNames == null)
                {
                    _attachmentNames = new List<string>();
                }

                return _attachmentNames;
            }

            set
            {
                _attachmentNames = value;
            }
        }

        /// <summary>
        /// Reads the field before the getter so the check itself never allocates; it is false for
        /// both a null and an empty list.
        /// </summary>
        public bool ContainsAttachmentName
        {
            get
            {
                return _attachmentNames != null && AttachmentNames.Count > 0;
            }
        }

        public List<string> AttachmentContents
        {
            get
            {
                if (_attachmentContents == null)
                {
                    _attachmentContents = new List<string>();
                }

                return _attachmentContents;
            }

            set
            {
                _attachmentContents = value;
            }
        }

        /// <summary>
        /// Uses the same field-first check as the attachment names and decides whether
        /// attachmentContents is written.
        /// </summary>
        public bool ContainsAttachmentContent
        {
            get
            {
                return _attachmentContents != null && AttachmentContents.Count > 0;
            }
        }

        public List<string> AttachmentTypes
        {
            get
            {
                if (_attachmentTypes == null)
                {
                    _attachmentTypes = new List<string>();
                }

                return _attachmentTypes;
            }

            set
            {
                _attachmentTypes = value;
            }
        }

        /// <summary>
        /// Uses the same field-first check and decides whether attachmentTypes is written.
        /// </summary>
        public bool ContainsAttachmentType
        {
            get
            {
                return _attachmentTypes != null && AttachmentTypes.Count > 0;
            }
        }

        public List<string> WsdlOperations
        {
            get
            {
                if (_wsdlOperations == null)
                {
                    _wsdlOperations = new List<string>();
                }

                return _wsdlOperations;
            }

            set
            {
                _wsdlOperations = value;
            }
        }

        /// <summary>
        /// Uses the same field-first check and decides whether wsdlOperations is written.
        /// </summary>
        public bool ContainsWsdlOperation
        {
            get
            {
                return _wsdlOperations != null && WsdlOperations.Count > 0;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Recorded before ReadStartElement, because after a self-closing tag there is no
                // end element to consume.
                bool isEmptyElement = reader.IsEmptyElement;

                // Both attributes are read while the reader is still on the start tag; a missing
                // one gives null.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // QueueConnectorProperties
                        if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES)
                        {
                            // A new object is made per occurrence, so a repeat replaces the
                            // earlier one; the nested ReadXml must consume its whole element for
                            // this loop to move on.
                            QueueConnectorProperties = new QueueConnectorProperties();
                            QueueConnectorProperties.ReadXml(reader);
                        }
                        // WsdlUrl
                        else if (reader.LocalName == XML_ELEMENT_WSDL_URL)
                        {
                            WsdlUrl = reader.ReadElementString();
                        }
                        // Service
                        else if (reader.LocalName == XML_ELEMENT_SERVICE)
                        {
                            Service = reader.ReadElementString();
                        }
                        // Port
                        else if (reader.LocalName == XML_ELEMENT_PORT)
                        {
                            Port = reader.ReadElementString();
                        }
                        // Operation
                        else if (reader.LocalName == XML_ELEMENT_OPERATION)
                        {
                            Operation = reader.ReadElementString();
                        }
                        // UseAuthentication
                        else if (reader.LocalName == XML_ELEMENT_USE_AUTHENTICATION)
                        {
                            // Repeated scalar elements overwrite one another, so the last one in
                            // the document wins.
                            UseAuthentication = reader.ReadElementString().TryParseBool();
                        }
                        // Username
                        else if (reader.LocalName == XML_ELEMENT_USERNAME)
                        {
                            Username = reader.ReadElementString();
                        }
                        // Password
                        else if (reader.LocalName == XML_ELEMENT_PASSWORD)
                        {
                            Password = reader.ReadElementString();
                        }
                        // Envelope
                        else if (reader.LocalName == XML_ELEMENT_ENVELOPE)
                        {
                            Envelope = reader.ReadElementString();
                        }
                        // OneWay
                        else if (reader.LocalName == XML_ELEMENT_ONE_WAY)
                        {
                            OneWay = reader.ReadElementString().TryParseBool();
                        }
                        // UseMtom
                        else if (reader.LocalName == XML_ELEMENT_USE_MTOM)
                        {
                            UseMtom = reader.ReadElementString().TryParseBool();
                        }
                        // AttachmentNames
                        else if (reader.LocalName == XML_ELEMENT_ATTACHMENT_NAMES)
                        {
                            // Each list wrapper is read like the outer element: note whether it is
                            // empty, enter it, collect string children, skip others, then leave
                            // it. For example, attachmentNames holding string children a.pdf and
                            // b.txt appends "a.pdf" and "b.txt"; a self-closing attachmentNames
                            // adds nothing and reads no end tag.
                            bool isAttachmentNamesEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isAttachmentNamesEmptyElement)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STRING)
                                    {
                                        // Appends, so a repeated attachmentNames wrapper, or
                                        // reading twice into one instance, adds to the items
                                        // already present.
                                        AttachmentNames.Add(reader.ReadElementString());
                                    }
                                    else
                                    {
                                        reader.Skip();
                                    }
                                }

                                reader.ReadEndElement();
                            }
                        }
                        // AttachmentContents
                        else if (reader.LocalName == XML_ELEMENT_ATTACHMENT_CONTENTS)
                        {
                            // Follows the same wrapper pattern as attachment names, filling
                            // AttachmentContents.
                            bool isAttachmentContentsEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isAttachmentContentsEmptyElement)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STRING)
                                    {
                                        AttachmentContents.Add(reader.ReadElementString());
                                    }
                                    else
                                    {
                                        reader.Skip();
                                    }
                                }

                                reader.ReadEndElement();
                            }
                        }
                        // AttachmentTypes
                        else if (reader.LocalName == XML_ELEMENT_ATTACHMENT_TYPES)
                        {
                            // Follows the same wrapper pattern, filling AttachmentTypes.
                            bool isAttachmentTypesEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isAttachmentTypesEmptyElement)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STRING)
                                    {
                                        AttachmentTypes.Add(reader.ReadElementString());
                                    }
                                    else
                                    {
                                        reader.Skip();
                                    }
                                }

                                reader.ReadEndElement();
                            }
                        }
                        // SoapAction
                        else if (reader.LocalName == XML_ELEMENT_SOAP_ACTION)
                        {
                            SoapAction = reader.ReadElementString();
                        }
                        // WsdlCacheId
                        else if (reader.LocalName == XML_ELEMENT_WSDL_CACHE_ID)
                        {
                            WsdlCacheId = reader.ReadElementString();
                        }
                        // WsdlOperations
                        else if (reader.LocalName == XML_ELEMENT_WSDL_OPERATIONS)
                        {
                            // Follows the same wrapper pattern, filling WsdlOperations.
                            bool isWsdlOperationsEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isWsdlOperationsEmptyElement)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STRING)
                                    {
                                        WsdlOperations.Add(reader.ReadElementString());
                                    }
                                    else
                                    {
                                        reader.Skip();
                                    }
                                }

                                reader.ReadEndElement();
                            }
                        }
                        else
                        {
                            // Unrecognised children are skipped together with their whole subtree.
                            reader.Skip();
                        }
                    }

                    // Closes the outer element; only reached when that element was not
                    // self-closing.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            // The nested properties come first among the children, ahead of every scalar element.
            XmlUtil.WriteXmlSerializable<QueueConnectorProperties>(writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, QueueConnectorProperties);

            // These scalar elements are written unconditionally and in this order, whether or not
            // they appeared in the input.
            writer.WriteElementString(XML_ELEMENT_WSDL_URL, WsdlUrl);
            writer.WriteElementString(XML_ELEMENT_SERVICE, Service);
            writer.WriteElementString(XML_ELEMENT_PORT, Port);
            writer.WriteElementString(XML_ELEMENT_OPERATION, Operation);
            writer.WriteElementString(XML_ELEMENT_USE_AUTHENTICATION, UseAuthentication.ToString());
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);
            writer.WriteElementString(XML_ELEMENT_ENVELOPE, Envelope);
            writer.WriteElementString(XML_ELEMENT_ONE_WAY, OneWay.ToString());
            writer.WriteElementString(XML_ELEMENT_USE_MTOM, UseMtom.ToString());

            // The wrapper is omitted entirely when the list is null or empty; reading such output
            // back still yields an empty list through the lazy getter.
            if (ContainsAttachmentName)
            {
                // Opens the wrapper; each item becomes a string child, and WriteEndElement closes
                // it.
                writer.WriteStartElement(XML_ELEMENT_ATTACHMENT_NAMES);

                foreach (string attachmentName in AttachmentNames)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, attachmentName);
                }

                writer.WriteEndElement();
            }

            if (ContainsAttachmentContent)
            {
                writer.WriteStartElement(XML_ELEMENT_ATTACHMENT_CONTENTS);

                foreach (string attachmentContent in AttachmentContents)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, attachmentContent);
                }

                writer.WriteEndElement();
            }

            if (ContainsAttachmentType)
            {
                writer.WriteStartElement(XML_ELEMENT_ATTACHMENT_TYPES);

                foreach (string attachmentType in AttachmentTypes)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, attachmentType);
                }

                writer.WriteEndElement();
            }

            // Written unconditionally between the attachment lists and wsdlOperations, which sets
            // their place in the output order.
            writer.WriteElementString(XML_ELEMENT_SOAP_ACTION, SoapAction);
            writer.WriteElementString(XML_ELEMENT_WSDL_CACHE_ID, WsdlCacheId);

            // Same rule as the attachment lists: no wsdlOperations element is written when there
            // are no items.
            if (ContainsWsdlOperation)
            {
                writer.WriteStartElement(XML_ELEMENT_WSDL_OPERATIONS);

                foreach (string wsdlOperation in WsdlOperations)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, wsdlOperation);
                }

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
