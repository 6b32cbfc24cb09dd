/*
 * Models the settings of a web service receiver connector and maps them to and from XML through
 * IXmlSerializable, with its Type fixed to WebServiceReceiver. ReadXml walks the child elements in
 * any order, hands the nested listener and response sections to their own ReadXml, and collects
 * usernames and passwords from string child elements. WriteXml emits the same parts in a fixed
 * order into an element the caller has already opened.
 */
namespace Almevan.Connectors.Mirth3
{
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    public class WebServiceReceiverProperties : IConnectorProperties
    {
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES = "listenerConnectorProperties";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_CLASS_NAME = "className";
        public const string XML_ELEMENT_SERVICE_NAME = "serviceName";
        public const string XML_ELEMENT_USERNAMES = "usernames";
        public const string XML_ELEMENT_PASSWORDS = "passwords";
        public const string XML_ELEMENT_STRING = "string";

        /// <summary>
        /// Left null until first read through the property, so the Contains checks can answer
        /// without allocating a list.
        /// </summary>
        private List<string> _usernames;
        private List<string> _passwords;

        #region IConnectorProperties Members

        public BaseDataflowSegmentItemType Type
        {
            get { return BaseDataflowSegmentItemType.WebServiceReceiver; }
        }

        #endregion

        public string Class { get; set; }

        public string Version { get; set; }

        public string ClassName { get; set; }

        public string ServiceName { get; set; }

        public ListenerConnectorProperties ListenerConnectorProperties { get; set; }

        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }

        public List<string> Usernames
        {
            get
            {
                if (_usernames == null)
                {
                    _usernames = new List<string>();
                }

                return _usernames;
            }

            set
            {
                _usernames = value;
            }
        }

        public bool ContainsUsername
        {
            get
            {
                // Unset and empty lists both give false, which WriteXml uses to leave out the
                // usernames element.
                return _usernames != null && Usernames.Count > 0;
            }
        }

        public List<string> Passwords
        {
            get
            {
                if (_passwords == null)
                {
                    _passwords = new List<string>();
                }

                return _passwords;
            }

            set
            {
                _passwords = value;
            }
        }

        public bool ContainsPassword
        {
            get
            {
                return _passwords != null && Passwords.Count > 0;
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
                // Captured, like the attributes below, before ReadStartElement moves past the
                // start tag; a self-closing element has no children and no end tag to consume.
                bool isEmptyElement = reader.IsEmptyElement;

                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while(reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // ListenerConnectorProperties
                        if (reader.LocalName == XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES)
                        {
                            // Each occurrence replaces the previous instance, so if the element
                            // repeats, the last one wins.
                            ListenerConnectorProperties = new ListenerConnectorProperties();
                            ListenerConnectorProperties.ReadXml(reader);
                        }
                        // ResponseConnectorProperties
                        else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES)
                        {
                            ResponseConnectorProperties = new ResponseConnectorProperties();
                            ResponseConnectorProperties.ReadXml(reader);
                        }
                        // ClassName
                        else if (reader.LocalName == XML_ELEMENT_CLASS_NAME)
                        {
                            // ReadElementString takes text-only content and moves past the end
                            // tag, so the loop resumes at the next sibling.
                            ClassName = reader.ReadElementString();
                        }
                        // ServiceName
                        else if (reader.LocalName == XML_ELEMENT_SERVICE_NAME)
                        {
                            ServiceName = reader.ReadElementString();
                        }
                        // Usernames
                        else if (reader.LocalName == XML_ELEMENT_USERNAMES)
                        {
                            // For example,
                            // <usernames><string>a</string><string>b</string></usernames> appends
                            // a and b, while <usernames/> adds nothing and skips the end-tag read.
                            bool isUsernamesEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isUsernamesEmptyElement)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STRING)
                                    {
                                        // Appends to whatever Usernames already holds, so reading
                                        // twice into one instance accumulates names.
                                        Usernames.Add(reader.ReadElementString());
                                    }
                                    else
                                    {
                                        // Non-string children are skipped whole so the inner loop
                                        // still reaches the closing usernames tag.
                                        reader.Skip();
                                    }
                                }

                                reader.ReadEndElement();
                            }
                        }
                        // Passwords
                        else if (reader.LocalName == XML_ELEMENT_PASSWORDS)
                        {
                            // Same structure as usernames; passwords are kept as read, in document
                            // order.
                            bool isPasswordsEmptyElement = reader.IsEmptyElement;
                            reader.ReadStartElement();

                            if (!isPasswordsEmptyElement)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_STRING)
                                    {
                                        Passwords.Add(reader.ReadElementString());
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
                            // Other children are skipped with their subtrees, so the loop always
                            // advances past them.
                            reader.Skip();
                        }
                    }

                    // Consumes the receiver element's own end tag; not reached for a self-closing
                    // element.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes come first, since an XmlWriter accepts them only before any child content
            // of the open element.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            // The nested sections are written under the same element names that ReadXml dispatches
            // on, so they read back into their own types.
            XmlUtil.WriteXmlSerializable<ListenerConnectorProperties>(writer, XML_ELEMENT_LISTENER_CONNECTOR_PROPERTIES, ListenerConnectorProperties);
            XmlUtil.WriteXmlSerializable<ResponseConnectorProperties>(writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, ResponseConnectorProperties);

            // Both name elements are written whether or not a value was set.
            writer.WriteElementString(XML_ELEMENT_CLASS_NAME, ClassName);
            writer.WriteElementString(XML_ELEMENT_SERVICE_NAME, ServiceName);

            // An empty or unset list writes no usernames element; reading that back leaves
            // Usernames empty, the same state.
            if (ContainsUsername)
            {
                writer.WriteStartElement(XML_ELEMENT_USERNAMES);

                foreach (string username in Usernames)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, username);
                }

                writer.WriteEndElement();
            }

            // Each password becomes its own string element, mirroring the usernames block and the
            // shape ReadXml expects.
            if (ContainsPassword)
            {
                writer.WriteStartElement(XML_ELEMENT_PASSWORDS);

                foreach (string password in Passwords)
                {
                    writer.WriteElementString(XML_ELEMENT_STRING, password);
                }

                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
