/*
 * Holds the settings of a polling file-reading connector (scheme and host, file filter and regex
 * switch, login and FTP switches, post-processing and error moves, file age and size limits,
 * sorting, binary, charset and batch options) for a property grid and converts them to and from
 * XML. WriteXml writes the class and version attributes, then the nested poll and response
 * settings, then one child element per setting in a fixed order. ReadXml accepts the same children
 * in any order by local name, converting booleans and integers through FormatUtil and keeping the
 * rest as raw text. Settings absent from the XML keep their current values, and unrecognized
 * children are skipped and therefore missing from the next write.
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
    /// Through IXmlSerializable, XmlSerializer hands the containing element to ReadXml and WriteXml
    /// instead of serializing the public properties by reflection.
    /// </summary>
    public class FileReceiverProperties : IConnectorProperties, IXmlSerializable {

        /// <summary>
        /// Read-only and identical for every instance; it is not part of the XML.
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
        [DisplayName("Scheme")]
        public string Scheme { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Host")]
        public string Host { get; set; }

        /// <summary>
        /// File Reader only
        /// </summary>
        [DisplayName("File Filter")]
        [Description(@"&lt;html>A file filter to limit what files are retrieved from the directory. In case of SFTP or FTP, this file filter corresponds to the one on the server which can be on unix system. Examples: &lt;ul> &lt;li>*.txt for all files that end with &quot;.txt&quot;&lt;/li> &lt;li>adt*.txt for all files that start with adt&lt;/li> &lt;/ul> If Regular Expression is chosen, the file filter must entirely match the filename in order for that file to be accepted. Examples: &lt;ul> &lt;li>^adt.*\.txt$ would match the same files as adt*.txt above&lt;/li> &lt;li>^ (?!XSL_) A_.* $ would match any files not starting with XSL_ and starting with A_&lt;/li> &lt;li>^notes.*\.(?!exe|dll) $ would match any files that start with &quot;notes&quot; and do not end with either &quot;.exe&quot; or &quot;.dll&quot;.&lt;/li> &lt;/ul> For more information about deplayments, please read &lt;a href=&quot;https://docs.vendor.example/support/documentation/network-integration-tool/current/en/Shortcut_.htm&quot; target=&quot;blank&quot;> Filtering Incoming Messages &lt;/a>&lt;/html>")]
        public string FileFilter { get; set; }

        /// <summary>
        /// File Reader only
        /// </summary>
        [DisplayName("Regular Expression")]
        [Description("If checked, the file filter will be treated as a regular expression, preceding and following anchors are required")]
        public bool Regex { get; set; }

        /// <summary>
        /// File Reader only
        /// </summary>
        [DisplayName("Directory Recursion")]
        [Description("If checked, the connector will travel recursively into any subdirectories")]
        public bool DictionaryRecursion { get; set; }

        /// <summary>
        /// File Reader only
        /// </summary>
        [DisplayName("Ignore Dot Files")]
        [Description("If checked, the connector will ignore and not process files beginning with a period, '.'")]
        public bool IgnoreDot { get; set; }

        /// <summary>
        /// SFTP/FTP only
        /// </summary>
        [DisplayName("Anonymous")]
        [Description("Check if you would like to use the Username: anonymous with no password.")]
        public bool Anonymous { get; set; }

        /// <summary>
        /// SFTP/FTP only
        /// </summary>
        [DisplayName("Username")]
        [Description("The username to login with. (This is ignored if Anonymous is checked.)")]
        public string Username { get; set; }

        /// <summary>
        /// SFTP/FTP only
        /// </summary>
        [DisplayName("Password")]
        [Description("The password to login with. (This is ignored if Anonymous is checked.)")]
        public string Password { get; set; }

        /// <summary>
        /// SFTP/FTP only
        /// </summary>
        [DisplayName("Timeout")]
        [Description("The time (in milliseconds) the connector will wait before timing out if it cannot connect to the host.")]
        public int Timeout { get; set; }

        /// <summary>
        /// FTP only
        /// </summary>
        [DisplayName("Secure")]
        [Description("Connects to the host as an FTP(S) client. If the host server is configured to support implicit FTPS, the TLS protocol will be engaged after a successful connection.")]
        public bool Secure { get; set; }

        /// <summary>
        /// FTP only
        /// </summary>
        [DisplayName("Passive")]
        [Description("Connects to the host as a plain FTP client or an FTPS client. If the host server has been configured to support these protocols, a connection will be established.")]
        public bool Passive { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Validate Connection")]
        [Description("Check if you'd like to ensure that the client can make a connection to the specified host. The connector will fail to start otherwise.")]
        [DefaultValue(true)]
        public bool ValidateConnection { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("After Processing Action")]
        [Description("Select whether to leave, move, or delete the file(s) after processing.")]
        [TypeConverter(typeof(MultipleChoiceConverter))]
        public string AfterProcessingAction { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Move To Directory")]
        [Description("The directory to move the file or message being processed to once processing has finished. Specify a full relative path to an existing directory. Support for message variables in Move to Directory and Move to Filename can be enabled under Channel > Advanced Properties.")]
        public string MoveToDirectory { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Move To Filename")]
        [Description("The name that the file or message being processed will take upon moving to the specified directory. This setting is optional; if it is left blank, the file or message will retain its original name.")]
        public string MoveToFileName { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Error Reading Action")]
        [Description("Select what to do with the file if an error is encountered while reading it. The Error Response Action can also be set to determine what to do with any response messages if an error occurs after successfully processing the source message.")]
        [TypeConverter(typeof(MultipleChoiceConverter))]
        public string ErrorReadingAction { get; set; }

        /// <summary>
        /// Has no DisplayName or Description, so the property grid lists it under its property
        /// name; ReadXml and WriteXml still carry it as errorResponseAction.
        /// </summary>
        public string ErrorResponseAction { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Error Move To Directory")]
        [Description("The directory to move the file being processed to if it was not processed successfully.  Specify a full relative path to an existing directory. Support for message variables in Move to Directory and Move to Filename can be enabled under Channel > Advanced Properties.")]
        public string ErrorMoveToDirectory { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Error Move To Filename")]
        [Description("The name that the file being processed will take upon moving to the specified directory upon error. This setting is optional; if it is left blank, the file will retain its original name.")]
        public string ErrorMoveToFileName { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Check File Age")]
        [Description("Check if you would like to filter files to be processed depending on how recently they have been modified, relative to the last polling time. Note: check the configuration under Channel > Source that states the Directory Polling Interval. It should be set such that no files are missed; set to a value which is greater than the File Age described below.")]
        public bool CheckFileAge { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("File Age")]
        [Description("If Check File Age is checked, this option will filter files to be processed which have been modified in the time specified in milliseconds.")]
        public int FileAge { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("File Size Minimum")]
        [Description("Set the minimum file size required for a file to be picked up by the File Reader, specified in bytes. Default is 1 byte.")]
        public int FileSizeMinimum { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("File Size Maximum")]
        [Description("Set the maximum file size constraint for files processed by the File Reader, specified in bytes. Default is 1 byte.")]
        public int FileSizeMaximum { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Ignore File Size Maximum")]
        [Description("Switch to remove file size limit.")]
        public bool IgnoreFileSizeMaximum { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Sort By")]
        [Description("Specifiy how to sort the files and/or messages being processed. When used all messages will be loaded into memory before being processed.")]
        [TypeConverter(typeof(MultipleChoiceConverter))]
        public string SortBy { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Binary")]
        [Description("Check if you need the return value to be treated as byte[] instead of a String. Warning, doing so will bypass the configured source encoding.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(BooleanConverter))]
        public bool Binary { get; set; }

        /// <summary>
        /// Shared
        /// </summary>
        [DisplayName("Charset Encoding")]
        [Description("The character set encoding to use when reading from the file. If the specified character set encoding is not supported by the Java platform, then the Java default character set encoding will be used.")]
        [TypeConverter(typeof(EncodingConverter))]
        [DefaultValue("DEFAULT_ENCODING")]
        public string CharsetEncoding { get; set; }

        /// <summary>
        /// File Reader only
        /// </summary>
        [DisplayName("Process Batch")]
        [Description("If checked, messages will be split into batches using a consistent BATCH message splitter.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(BooleanConverter))]
        public bool ProcessBatch { get; set; }

        /// <summary>
        /// Nested poll settings; null until ReadXml meets a pollConnectorProperties element or a
        /// caller assigns it, and WriteXml hands it to XmlUtil before any plain setting.
        /// </summary>
        public PollConnectorProperties PollConnectorProperties { get; set; }

        /// <summary>
        /// Nested response settings, handled the same way as the poll settings under the
        /// responseConnectorProperties element.
        /// </summary>
        public ResponseConnectorProperties ResponseConnectorProperties { get; set; }


        /// <summary>
        /// Attribute names on the containing element, read while the reader is on the start tag and
        /// written before any child element.
        /// </summary>
        public const string XML_ATTRIBUTE_CLASS = "class";
        public const string XML_ATTRIBUTE_VERSION = "version";

        /// <summary>
        /// Child element names shared by ReadXml and WriteXml; a rename changes the format both
        /// ways, and XML still using an old name is skipped on read.
        /// </summary>
        public const string XML_ELEMENT_POLL_CONNECTOR_PROPERTIES = "pollConnectorProperties";
        public const string XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES = "responseConnectorProperties";
        public const string XML_ELEMENT_SCHEME = "scheme";
        public const string XML_ELEMENT_HOST = "host";
        public const string XML_ELEMENT_FILE_FILTER = "fileFilter";
        public const string XML_ELEMENT_REGEX = "regex";
        public const string XML_ELEMENT_DICTIONARY_RECURSION = "dictionaryRecursion";
        public const string XML_ELEMENT_IGNORE_DOT = "ignoreDot";
        public const string XML_ELEMENT_ANONYMOUS = "anonymous";
        public const string XML_ELEMENT_USERNAME = "username";
        public const string XML_ELEMENT_PASSWORD = "password";
        public const string XML_ELEMENT_TIMEOUT = "timeout";
        public const string XML_ELEMENT_SECURE = "secure";
        public const string XML_ELEMENT_PASSIVE = "passive";

        public const string XML_ELEMENT_VALIDATE_CONNECTION = "validateConnection";
        public const string XML_ELEMENT_AFTER_PROCESSING_ACTION = "afterProcessingAction";
        public const string XML_ELEMENT_MOVE_TO_DIRECTORY = "moveToDirectory";

        public const string XML_ELEMENT_MOVE_TO_FILE_NAME = "moveToFileName";
        public const string XML_ELEMENT_ERROR_READING_ACTION = "errorReadingAction";
        public const string XML_ELEMENT_ERROR_RESPONSE_ACTION = "errorResponseAction";
        public const string XML_ELEMENT_ERROR_MOVE_TO_DIRECTORY = "errorMoveToDirectory";
        public const string XML_ELEMENT_ERROR_MOVE_TO_FILE_NAME = "errorMoveToFileName";
        public const string XML_ELEMENT_CHECK_FILE_AGE = "checkFileAge";
        public const string XML_ELEMENT_FILE_AGE = "fileAge";

        public const string XML_ELEMENT_FILE_SIZE_MINIMUM = "fileSizeMinimum";
        public const string XML_ELEMENT_FILE_SIZE_MAXIMUM = "fileSizeMaximum";
        public const string XML_ELEMENT_IGNORE_FILE_SIZE_MAXIMUM = "ignoreFileSizeMaximum";
        public const string XML_ELEMENT_SORT_BY = "sortBy";
        public const string XML_ELEMENT_BINARY = "binary";
        public const string XML_ELEMENT_CHARSET_ENCODING = "charsetEncoding";
        public const string XML_ELEMENT_PROCESS_BATCH = "processBatch";


        /// <summary>
        /// This is required by the <see cref="IXmlSerializable"/> interface in order to automatically
        /// generate an XSD schema definition. However, we don't need it so we can return <c>null</c>.
        /// </summary>
        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// Automatically called to parse the properties from XML. The reader's containing
        /// element must already be created or else no elements will be parsed and no error will
        /// be thrown.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            // If MoveToContent does not land on an element, the method returns without reading
            // anything and without an error.
            if (reader.MoveToContent() == XmlNodeType.Element) {
                // Must be read before ReadStartElement; for an empty element there is no end tag,
                // so the loop and ReadEndElement are skipped.
                bool isEmpty = reader.IsEmptyElement;
                // An absent attribute gives null, which WriteXml later passes straight back to
                // WriteAttributeString.
                Class = reader[XML_ATTRIBUTE_CLASS];
                Version = reader[XML_ATTRIBUTE_VERSION];

                // Steps past the start tag so the loop starts at the first child.
                reader.ReadStartElement();

                if (!isEmpty) {
                    // Runs while the next content node is a child element and ends at the parent's
                    // end tag; each branch has to consume its full element or the same element
                    // would be matched forever.
                    while (reader.MoveToContent() == XmlNodeType.Element) {
                        // Matching is by local name only, in any order; a repeated element
                        // overwrites the value read earlier.
                        if (reader.LocalName == XML_ELEMENT_POLL_CONNECTOR_PROPERTIES) {
                            this.PollConnectorProperties = new PollConnectorProperties();
                            // A new instance replaces any earlier one, and its ReadXml must leave
                            // the reader after the element for this loop to advance.
                            this.PollConnectorProperties.ReadXml(reader);
                        } else if (reader.LocalName == XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES) {
                            this.ResponseConnectorProperties = new ResponseConnectorProperties();
                            // Same pattern as the poll settings, for the response settings.
                            this.ResponseConnectorProperties.ReadXml(reader);
                        } else if (reader.LocalName == XML_ELEMENT_SCHEME) {
                            // ReadElementString returns the element text; an empty element gives
                            // an empty string, and one with child elements makes it throw.
                            Scheme = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_HOST) {
                            Host = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_FILE_FILTER) {
                            FileFilter = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_REGEX) {
                            // Booleans go through FormatUtil.TryParseBool; WriteXml writes them
                            // with bool.ToString(), giving True or False.
                            Regex = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_DICTIONARY_RECURSION) {
                            DictionaryRecursion = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_IGNORE_DOT) {
                            IgnoreDot = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_ANONYMOUS) {
                            Anonymous = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_USERNAME) {
                            Username = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_PASSWORD) {
                            Password = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_TIMEOUT) {
                            // Integers go through FormatUtil.TryParseInt; WriteXml wrote them with
                            // int.ToString(), so a Timeout of 10000 arrives here as the text
                            // 10000.
                            Timeout = FormatUtil.TryParseInt(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_SECURE) {
                            Secure = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_PASSIVE) {
                            Passive = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_VALIDATE_CONNECTION) {
                            ValidateConnection = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_AFTER_PROCESSING_ACTION) {
                            // Action settings are kept as raw text; nothing in ReadXml checks them
                            // against the choices MultipleChoiceConverter offers in the grid.
                            AfterProcessingAction = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_MOVE_TO_DIRECTORY) {
                            MoveToDirectory = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_MOVE_TO_FILE_NAME) {
                            MoveToFileName = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_ERROR_READING_ACTION) {
                            ErrorReadingAction = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_ERROR_RESPONSE_ACTION) {
                            ErrorResponseAction = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_ERROR_MOVE_TO_DIRECTORY) {
                            ErrorMoveToDirectory = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_ERROR_MOVE_TO_FILE_NAME) {
                            ErrorMoveToFileName = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_CHECK_FILE_AGE) {
                            CheckFileAge = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_FILE_AGE) {
                            // FileAge is an integer number of milliseconds here, parsed the same
                            // way as Timeout.
                            FileAge = FormatUtil.TryParseInt(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_FILE_SIZE_MINIMUM) {
                            FileSizeMinimum = FormatUtil.TryParseInt(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_FILE_SIZE_MAXIMUM) {
                            // WriteXml emits an empty fileSizeMaximum element when the value is 0
                            // or negative, so that case reaches TryParseInt as an empty string.
                            FileSizeMaximum = FormatUtil.TryParseInt(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_IGNORE_FILE_SIZE_MAXIMUM) {
                            // Read independently of fileSizeMaximum; the two values are not
                            // combined or checked against each other here.
                            IgnoreFileSizeMaximum = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_SORT_BY) {
                            SortBy = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_BINARY) {
                            Binary = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else if (reader.LocalName == XML_ELEMENT_CHARSET_ENCODING) {
                            CharsetEncoding = reader.ReadElementString();
                        } else if (reader.LocalName == XML_ELEMENT_PROCESS_BATCH) {
                            // ProcessBatch is the last setting matched by name; anything not
                            // listed above falls to Skip.
                            ProcessBatch = FormatUtil.TryParseBool(reader.ReadElementString());
                        } else {
                            // Skips the unknown element with its subtree; the content is not kept,
                            // so it disappears on the next WriteXml.
                            reader.Skip();
                        }
                    }

                    // Consumes the parent's end tag; it throws if the loop stopped on something
                    // else, such as stray text inside the parent.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Automatically called to write the properties as XML. The writer's containing element
        /// must already be created or else an error will be thrown.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            // Attributes must come before any child element, since XmlWriter refuses an attribute
            // once element content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_CLASS, Class);
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);

            // Nested poll and response settings are written ahead of the plain settings; ReadXml
            // matches by name and does not depend on this order.
            XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_POLL_CONNECTOR_PROPERTIES, this.PollConnectorProperties );
            XmlUtil.WriteXmlSerializable( writer, XML_ELEMENT_RESPONSE_CONNECTOR_PROPERTIES, this.ResponseConnectorProperties );

            // Each string becomes one child element; a null value becomes an empty element and
            // reads back as an empty string rather than null.
            writer.WriteElementString(XML_ELEMENT_SCHEME, Scheme);
            writer.WriteElementString(XML_ELEMENT_HOST, Host);
            writer.WriteElementString(XML_ELEMENT_FILE_FILTER, FileFilter);
            // bool.ToString() writes True or False, which is what TryParseBool receives on the
            // next read.
            writer.WriteElementString(XML_ELEMENT_REGEX, Regex.ToString());
            writer.WriteElementString(XML_ELEMENT_DICTIONARY_RECURSION, DictionaryRecursion.ToString());
            writer.WriteElementString(XML_ELEMENT_IGNORE_DOT, IgnoreDot.ToString());

            writer.WriteElementString(XML_ELEMENT_ANONYMOUS, Anonymous.ToString());
            writer.WriteElementString(XML_ELEMENT_USERNAME, Username);
            writer.WriteElementString(XML_ELEMENT_PASSWORD, Password);

            // Integers are written with int.ToString(); for example a Timeout of 10000 is written
            // as 10000.
            writer.WriteElementString(XML_ELEMENT_TIMEOUT, Timeout.ToString());
            writer.WriteElementString(XML_ELEMENT_SECURE, Secure.ToString());
            writer.WriteElementString(XML_ELEMENT_PASSIVE, Passive.ToString());
            writer.WriteElementString(XML_ELEMENT_VALIDATE_CONNECTION, ValidateConnection.ToString());

            // Action and path strings are written exactly as stored, including any text that is
            // not one of the grid's choices.
            writer.WriteElementString(XML_ELEMENT_AFTER_PROCESSING_ACTION, AfterProcessingAction);
            writer.WriteElementString(XML_ELEMENT_MOVE_TO_DIRECTORY, MoveToDirectory);
            writer.WriteElementString(XML_ELEMENT_MOVE_TO_FILE_NAME, MoveToFileName);
            writer.WriteElementString(XML_ELEMENT_ERROR_READING_ACTION, ErrorReadingAction);
            writer.WriteElementString(XML_ELEMENT_ERROR_RESPONSE_ACTION, ErrorResponseAction);
            writer.WriteElementString(XML_ELEMENT_ERROR_MOVE_TO_DIRECTORY, ErrorMoveToDirectory);
            writer.WriteElementString(XML_ELEMENT_ERROR_MOVE_TO_FILE_NAME, ErrorMoveToFileName);
            writer.WriteElementString(XML_ELEMENT_CHECK_FILE_AGE, CheckFileAge.ToString());
            writer.WriteElementString(XML_ELEMENT_FILE_AGE, FileAge.ToString());
            writer.WriteElementString(XML_ELEMENT_FILE_SIZE_MINIMUM, FileSizeMinimum.ToString());
            // A positive maximum is written as its digits, so 1048576 gives 1048576; 0 or any
            // negative value is written as an empty element instead of a number.
            // IgnoreFileSizeMaximum, written on the next line, plays no part in this choice.
            writer.WriteElementString(XML_ELEMENT_FILE_SIZE_MAXIMUM, FileSizeMaximum > 0 ? FileSizeMaximum.ToString() : String.Empty);
            writer.WriteElementString(XML_ELEMENT_IGNORE_FILE_SIZE_MAXIMUM, IgnoreFileSizeMaximum.ToString());
            writer.WriteElementString(XML_ELEMENT_SORT_BY, SortBy);
            writer.WriteElementString(XML_ELEMENT_BINARY, Binary.ToString());
            writer.WriteElementString(XML_ELEMENT_CHARSET_ENCODING, CharsetEncoding);
            // Last child element; the order here only fixes the output layout, since ReadXml
            // accepts any order.
            writer.WriteElementString(XML_ELEMENT_PROCESS_BATCH, ProcessBatch.ToString());
        }
    }
}
