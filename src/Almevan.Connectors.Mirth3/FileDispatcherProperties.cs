/*
 * Holds the settings of a dispatcher connector (output pattern, login and FTP switches, append,
 * exists, temporary and binary options, charset and template), shows them in a property grid
 * through display attributes, and converts them to and from XML. WriteXml emits the class and
 * version attributes, then one child element per setting in a fixed order, then the nested queue
 * settings. ReadXml accepts those same children in any order, matching each by local name against
 * the shared constants. The two methods share only the public properties, so a read fills in only
 * the settings whose elements appear and leaves every other property as it was.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Connectors;
using Almevan.Shared.Util;
using System.ComponentModel;
using System.Drawing.Design;
using Almevan.Connectors.Mirth3.UI.PropertyEditors;
using Almevan.Connectors.Mirth3.UI.Converters;

namespace Almevan.Connectors.Mirth3 {
    /// <summary>
    /// Implementing IXmlSerializable makes XmlSerializer call ReadXml and WriteXml here instead of
    /// reflecting over the public properties, so only what those two methods handle reaches the
    /// XML.
    /// </summary>
    public class FileDispatcherProperties : IConnectorProperties, IXmlSerializable {

        /// <summary>
        /// Has no setter and returns the same constant for every instance; WriteXml does not write
        /// it and ReadXml does not read it.
        /// </summary>
        public BaseDataflowSegmentItemType Type { get { return BaseDataflowSegmentItemType.Connector; } }

        /// <summary>
        /// Stores the serialized class type
        /// </summary>
        [Browsable(false)]
        public string Class { get; set; }

        /// <summary>
        /// Stores the version of the Mirth Connect server
        /// </summary>
        [Browsable(false)]
        public string Version { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        
        public string Scheme { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        
        public string Host { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Output Pattern")]
        [Description("The output filename pattern to use when writing each message to the directory.")]
        public string OutputPattern { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Anonymous")]
        [Description("Check if you would like to use the Username: anonymous with no password.")]
        public bool Anonymous { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Username")]
        [Description("The username to login with. (This is ignored if Anonymous is checked.)")]
        public string Username { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Password")]
        [Description("The password to login with. (This is ignored if Anonymous is checked.)")]
        public string Password { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Timeout")]
        [Description("The time (in milliseconds) the File Writer will try to connect to the host before failing.")]
        public string Timeout { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Secure")]
        [Description("Connects to the host as an FTP(S) client. If the host server is configured to support implicit FTPS, the TLS protocol will be engaged after a successful connection.")]
        public bool Secure { get; set; }

        /// <summary>
        /// FTP Dispatcher only
        /// </summary>
        [DisplayName("Passive")]
        [Description("Connects to the host as a plain FTP client or an FTPS client. If the host server has been configured to support these protocols, a connection will be established.")]
        public bool Passive { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Validate Connection")]
        [Description("Check if you'd like to ensure that the client can make a connection to the specified host. The connector will fail to start otherwise.")]
        public bool ValidateConnection { get; set; }

        /// <summary>
        /// File Dispatcher only
        /// </summary>
        [DisplayName("Output Append Action")]
        [Description("If Create and Append, the created file will remain and data will be appended. If Append Only, the connector will not write if the file does not already exist.")]
        [TypeConverter(typeof(MultipleChoiceConverter))]
        public bool OutputAppend { get; set; }

        /// <summary>
        /// File Dispatcher only
        /// </summary>
        [DisplayName("Error on Exists")]
        [Description("If checked, will cause errors to be thrown if the File Name already exists.")]
        public bool ErrorOnExists { get; set; }

        /// <summary>
        /// File Dispatcher only
        /// </summary>
        [DisplayName("Temporary")]
        [Description("If checked, will create data files with a temporary filename extension and rename them at the last moment to the proper Output Pattern.")]
        public bool Temporary { get; set; }

        /// <summary>
        /// File Dispatcher only
        /// </summary>
        [DisplayName("Binary")]
        [Description("If checked, will open all files in binary file transfer mode.")]
        public bool Binary { get; set; }

        /// <summary>
        /// File Dispatcher only
        /// </summary>
        [DisplayName("Charset Encoding")]
        [Description("The character set encoding to use when reading from the file. If the specified character set encoding is not supported by the Java platform, then the Java default character set encoding will be used.")]
        [TypeConverter(typeof(EncodingConverter))]
        public string CharsetEncoding { get; set; }

        /// <summary>
        /// File Dispatcher only
        /// </summary>
        [DisplayName("Template")]
        [Description("Use a template to wrap or transform your messages for dispatching to external servers. Server-side JavaScript is supported. Optional if no transformation or encoding of the data is required. Key/value pairs for velocity templates can be specified in the Dispatcher properties. Map variables can be accessed in response transformers.")]
        [Editor(typeof(CodeTemplateEditor), typeof(UITypeEditor))]
        public string Template { get; set; }

        /// <summary>
        /// Nested queue settings; stays null until ReadXml meets a queueConnectorProperties element
        /// or a caller assigns it, and WriteXml passes whatever it holds to XmlUtil.
        /// </summary>
        public QueueConnectorProperties QueueConnectorProperties { get; set; }

        /// <summary>
        /// Attribute names on the containing element; ReadXml reads them before ReadStartElement
        /// and WriteXml writes them before any child element.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// Child element names used by both ReadXml and WriteXml; renaming one changes the format
        /// in both directions, and XML that still uses the old name falls into the Skip branch on
        /// read.
        /// </summary>
        public const string XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES = "queueConnectorProperties";
        public const string XML_ELEMENT_SCHEME = "scheme";
        public const string XML_ELEMENT_HOST = "host";
        public const string XML_ELEMENT_OUTPUT_PATTERN = "outputPattern";
        public const string XML_ELEMENT_ANONYMOUS = "anonymous";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_TIMEOUT = "timeout";
        public const string XML_ELEMENT_SECURE = "secure";
        public const string XML_ELEMENT_PASSIVE = "passive";
        public const string XML_ELEMENT_VALIDATE_CONNECTION = "validateConnection";
        public const string XML_ELEMENT_OUTPUT_APPEND = "outputAppend";
        public const string XML_ELEMENT_ERROR_ON_EXISTS = "errorOnExists";
        public const string XML_ELEMENT_TEMPORARY = "temporary";

        public const string XML_ELEMENT_BINARY = "binary";
        public const string XML_ELEMENT_CHARSET_ENCODING = "charsetEncoding";
        public const string XML_ELEMENT_TEMPLATE = "template";

        /// <summary>
        /// This is required by the <see cref="IXmlSerializable"/> interface in order to automatically
        /// generate an XSD schema definition. However, we don't need it so we can return <c>null</c>.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Automatically called to parse the properties from XML. The reader's containing
        /// element must already be created or else no elements will be parsed and no error will
        /// be thrown.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace, comments and processing instructions; if the reader
            // does not then sit on an element, nothing is read and no error is raised.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, because after that call the reader sits on the
                // next node; an empty element has no end tag, so ReadEndElement below must not run
                // for it.
                bool isEmpty = reader.IsEmptyElement;
                // Attributes are only reachable while the reader is on the start tag; an absent
                // attribute yields null.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                // Moves past the start tag so the loop below begins at the first child.
                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Loops while the next content node is a child element and stops at the
                    // parent's end tag. Every branch must consume its whole element, through
                    // ReadElementString, the nested ReadXml or Skip, or the loop would meet the
                    // same element again and never end.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {

                        // Matching is by local name only, so namespaces are ignored and element
                        // order does not matter; if an element appears twice, the later value
                        // wins.
                        if (reader.LocalName == XML_ELEMENT_SCHEME)
                        {
                            // ReadElementString returns the element's text; an empty element gives
                            // an empty string rather than null, and an element with child elements
                            // makes it throw.
                            Scheme = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_HOST)
                        {
                            Host = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTPUT_PATTERN)
                        {
                            OutputPattern = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ANONYMOUS)
                        {
                            // The text goes through FormatUtil.TryParseBool; WriteXml produces it
                            // with bool.ToString(), which gives True or False.
                            Anonymous = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_USERNAME)
                        {
                            Username = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_PASSWORD)
                        {
                            Password = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TIMEOUT)
                        {
                            // Timeout is kept as raw text, so no number parsing happens on read
                            // and whatever text was stored round-trips unchanged.
                            Timeout = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_SECURE)
                        {
                            Secure = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_PASSIVE)
                        {
                            Passive = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_VALIDATE_CONNECTION)
                        {
                            ValidateConnection = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_OUTPUT_APPEND)
                        {
                            // OutputAppend is a plain bool in the XML even though the grid shows
                            // it through MultipleChoiceConverter.
                            OutputAppend = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_ERROR_ON_EXISTS)
                        {
                            ErrorOnExists = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_TEMPORARY)
                        {
                            Temporary = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_BINARY)
                        {
                            Binary = FormatUtil.TryParseBool(reader.ReadElementString());
                        }
                        else if (reader.LocalName == XML_ELEMENT_CHARSET_ENCODING)
                        {
                            CharsetEncoding = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TEMPLATE)
                        {
                            Template = reader.ReadElementString();
                        }

                        else if (reader.LocalName == XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES)
                        {
                            // A fresh instance replaces any earlier one and then parses the
                            // element itself; its ReadXml has to leave the reader past that
                            // element for this loop to continue.
                            this.QueueConnectorProperties = new QueueConnectorProperties();
                            this.QueueConnectorProperties.ReadXml( reader );
                        }
                        else
                        {
                            // Unrecognized children are skipped with their whole subtree and not
                            // stored, so they are absent from the next WriteXml output.
                            reader.Skip();
                        }

                    }

                    // Consumes the parent's end tag; this throws if the loop stopped on anything
                    // else, such as stray text directly inside the parent.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Automatically called to write the properties as XML. The writer's containing element
        /// must already be created or else an error will be thrown.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Attributes go first because XmlWriter rejects an attribute once child content has
            // been written, so these two calls must stay ahead of every WriteElementString.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);


            // Each string setting becomes one child element; a null value is written as an empty
            // element and therefore reads back as an empty string.
            writer.WriteElementString(XML_ELEMENT_SCHEME, Scheme);
            writer.WriteElementString(XML_ELEMENT_HOST, Host);
            writer.WriteElementString(XML_ELEMENT_OUTPUT_PATTERN, OutputPattern);

            // bool.ToString() writes True or False with a capital first letter, which is the text
            // TryParseBool receives on the next read.
            writer.WriteElementString(XML_ELEMENT_ANONYMOUS, Anonymous.ToString());
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);

            // Written as the stored text, matching the way ReadXml keeps it without conversion.
            writer.WriteElementString(XML_ELEMENT_TIMEOUT, Timeout);
            writer.WriteElementString(XML_ELEMENT_SECURE, Secure.ToString());
            writer.WriteElementString(XML_ELEMENT_PASSIVE, Passive.ToString());

            writer.WriteElementString(XML_ELEMENT_VALIDATE_CONNECTION, ValidateConnection.ToString());
            writer.WriteElementString(XML_ELEMENT_OUTPUT_APPEND, OutputAppend.ToString());
            writer.WriteElementString(XML_ELEMENT_ERROR_ON_EXISTS, ErrorOnExists.ToString());
            writer.WriteElementString(XML_ELEMENT_TEMPORARY, Temporary.ToString());
            writer.WriteElementString(XML_ELEMENT_BINARY, Binary.ToString());
            // CharsetEncoding is written as stored; nothing here checks it against the encodings
            // the grid's converter offers.
            writer.WriteElementString(XML_ELEMENT_CHARSET_ENCODING, CharsetEncoding);
            writer.WriteElementString(XML_ELEMENT_TEMPLATE, Template);

            // Written last; ReadXml does not rely on this position because it matches by element
            // name.
            XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_QUEUE_CONNECTOR_PROPERTIES, this.QueueConnectorProperties );
        }
    }
}
