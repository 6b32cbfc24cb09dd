/*
 * Holds a channel's settings and converts them to and from XML. Channel carries its own
 * attributes, its groups and three nested parts, and its hand-written ReadXml and WriteXml hand
 * Filter, Source and Destination to those parts' own methods. ChannelDestination keeps one
 * settings object per destination kind and writes only the one ToType selects. The settings
 * classes are plain property bags handled by XmlSerializer, with field initializers as their
 * defaults. Each hand-written ReadXml reads attributes first, then child elements in any order,
 * skipping unknown ones.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Root of a channel's XML: attributes hold the scalar settings and child elements hold groups,
    /// filter, source and destination. WriteXml writes only attributes and children, so the caller
    /// opens and closes the enclosing element, as Channel does for its nested parts.
    /// </summary>
    public class Channel : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_START_AUTOMATICALLY = "StartAutomatically";
        public const string XML_ATTRIBUTE_LOGGING_LEVEL = "LoggingLevel";
        public const string XML_ATTRIBUTE_USE_MESSAGE_FILTER = "UseMessageFilter";
        public const string XML_ELEMENT_GROUP = "Group";
        public const string XML_ELEMENT_FILTER = "Filter";
        public const string XML_ELEMENT_SOURCE = "Source";
        public const string XML_ELEMENT_DESTINATION = "Destination";

        /// <summary>
        /// Source, Filter and Destination start as fresh objects so they are never null before XML
        /// is read; Groups stays null until a group is added.
        /// </summary>
        public Channel()
        {
            this.Source = new ChannelSource();
            this.Filter = new ChannelFilter();
            this.Destination = new ChannelDestination();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the nested parts exist here too.
        /// </summary>
        public Channel(string name) : this()
        {
            this.Name = name;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool StartAutomatically { get; set; }
        public LoggingLevelType LoggingLevel { get; set; }
        public bool UseMessageFilter { get; set; }

        /// <summary>
        /// Null until a non-empty group is read or a list is assigned; while null, WriteXml writes
        /// no Group elements.
        /// </summary>
        public List<string> Groups { get; set; }
        public ChannelFilter Filter { get; set; }
        public ChannelSource Source { get; set; }
        public ChannelDestination Destination { get; set; }

        #region IXmlSerializable interface

        /// <summary>
        /// Returns null, so no schema is offered for this type.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads one channel element: attributes first while the reader is on the start tag, then
        /// each child element up to the closing tag. Unknown children are skipped, so extra
        /// elements do not stop the read. Nothing happens if the content is not an element.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement moves past the start tag. For a
                // self-closing element ReadStartElement consumes the whole element, so the child
                // loop and ReadEndElement are skipped; ReadEndElement would throw there.
                var isEmptyElement = reader.IsEmptyElement;

                // The reader's indexer returns null for a missing attribute, so Id, Name and
                // Description stay null when absent.
                this.Id = reader[XML_ATTRIBUTE_ID];
                this.Name = reader[XML_ATTRIBUTE_NAME];
                this.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
                this.StartAutomatically = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_START_AUTOMATICALLY]);                            
                // LoggingLevelType.Normal is given to EnumUtil.TryParse as the fallback value.
                this.LoggingLevel = EnumUtil.TryParse<LoggingLevelType>(reader[XML_ATTRIBUTE_LOGGING_LEVEL], LoggingLevelType.Normal);
                this.UseMessageFilter = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_USE_MESSAGE_FILTER]);
                
                // Moves from the start tag onto the content; the channel's attributes can no
                // longer be read after this.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments, and the loop ends at the
                    // closing tag because that node is an EndElement. Each branch must move the
                    // reader past the element it handles, or the loop would stay on the same node.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_GROUP)
                        {
                            var group = reader.ReadElementString();
                            if (!string.IsNullOrEmpty(group))
                            {
                                // The list is created on the first non-empty group; empty Group
                                // elements are consumed but dropped. Groups are appended, so
                                // reading into an instance that already has groups adds to them.
                                if (this.Groups == null)
                                {
                                    this.Groups = new List<string>();
                                }

                                this.Groups.Add(group);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_FILTER)
                        {
                            // A fresh object is made before reading so the nested ReadXml starts
                            // from defaults. A part whose element is absent keeps the object
                            // already there, which for a new Channel is the constructor's.
                            this.Filter = new ChannelFilter();
                            this.Filter.ReadXml(reader);
                        } 
                        else if (reader.LocalName == XML_ELEMENT_SOURCE)
                        {
                            this.Source = new ChannelSource();
                            this.Source.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_DESTINATION)
                        {
                            this.Destination = new ChannelDestination();
                            this.Destination.ReadXml(reader);
                        }
                        else
                        { reader.Skip(); }
                    }

                    // Consumes the channel's closing tag, leaving the reader on the following node
                    // for the caller.
                    reader.ReadEndElement();
                }
            }
        }

    	/// <summary>
    	/// Writes into an element the caller already opened: six attributes, then Group elements,
    	/// Filter, Source and Destination in that order. Booleans and the enum use ToString, so a
    	/// true flag is written as True and the logging level as its member name.
    	/// </summary>
    	public void WriteXml(XmlWriter writer)
    	{
    		writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id);
			writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
			writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, this.Description);
            writer.WriteAttributeString(XML_ATTRIBUTE_START_AUTOMATICALLY, this.StartAutomatically.ToString());
			writer.WriteAttributeString(XML_ATTRIBUTE_LOGGING_LEVEL, this.LoggingLevel.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_USE_MESSAGE_FILTER, this.UseMessageFilter.ToString());

            if (this.Groups != null)
            {
                foreach (var group in this.Groups)
                {
                    writer.WriteElementString(XML_ELEMENT_GROUP, group);
                }
            }
    		
            // The filter is written only when UseMessageFilter is true; otherwise its settings are
            // not in the XML, and reading such XML leaves Filter as it was, a default filter for a
            // new Channel.
            if (this.UseMessageFilter && this.Filter != null)
			{
				writer.WriteStartElement(XML_ELEMENT_FILTER);
				this.Filter.WriteXml(writer);
				writer.WriteEndElement();
			}

			// The element for each nested part is opened here and the part's WriteXml fills it,
			// writing its attributes before any child content, since the writer cannot add
			// attributes once content has started.
			if (this.Source != null)
			{
				writer.WriteStartElement(XML_ELEMENT_SOURCE);
				this.Source.WriteXml(writer);
				writer.WriteEndElement();
			}

            if (this.Destination != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DESTINATION);
                this.Destination.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
 
        #endregion
    }

    /// <summary>
    /// Destination of a channel: the kind in use (ToType), an optional mapper id and one settings
    /// object per kind. In XML these are two attributes plus one child element per settings object,
    /// named after its class.
    /// </summary>
    public class ChannelDestination : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_TO_TYPE = "ToType";
        public const string XML_ATTRIBUTE_MAPPER_ID = "MapperId";

        #endregion

        #region IXmlSerializable interface

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Same pattern as Channel.ReadXml, but children are deserialized by XmlSerializer and
        /// matched by class name. Every recognised child is loaded, so XML with several kinds fills
        /// several settings objects while ToType alone selects the one in use. ToTranslator is
        /// passed as the fallback for ToType.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;          
                this.ToType = EnumUtil.TryParse<ToChannelType>(reader[XML_ATTRIBUTE_TO_TYPE], ToChannelType.ToTranslator);
                this.MapperId = reader[XML_ATTRIBUTE_MAPPER_ID];
                
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // XmlSerializer names a class's root element after the class by default,
                        // which is why the checks compare against typeof(...).Name; renaming a
                        // settings class changes the element name it reads and writes, so XML with
                        // the old name would no longer match.
                        if (reader.LocalName == typeof(ChannelDestinationLLPClient).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationLLPClient));
                            // Deserialize consumes the whole child element and builds the object
                            // with its parameterless constructor, so settings missing from the XML
                            // keep their field initializer values.
                            this.LLPClient = serializer.Deserialize(reader) as ChannelDestinationLLPClient;
                        }
                        else if (reader.LocalName == typeof(ChannelDestinationToChannel).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationToChannel));
                            this.ToChannel = serializer.Deserialize(reader) as ChannelDestinationToChannel;
                        }
                        else if (reader.LocalName == typeof(ChannelDestinationToDatabase).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationToDatabase));
                            this.ToDatabase = serializer.Deserialize(reader) as ChannelDestinationToDatabase;
                        }
                        else if (reader.LocalName == typeof(ChannelDestinationToFile).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationToFile));
                            this.ToFile = serializer.Deserialize(reader) as ChannelDestinationToFile;
                        }
                        else if (reader.LocalName == typeof(ChannelDestinationToHTTPS).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationToHTTPS));
                            this.ToHTTPS = serializer.Deserialize(reader) as ChannelDestinationToHTTPS;
                        }
                        else if (reader.LocalName == typeof(ChannelDestinationToPlugin).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationToPlugin));
                            this.ToPlugin = serializer.Deserialize(reader) as ChannelDestinationToPlugin;
                        }
                        else if (reader.LocalName == typeof(ChannelDestinationToTranslator).Name)
                        {
                            var serializer = new XmlSerializer(typeof(ChannelDestinationToTranslator));
                            this.ToTranslator = serializer.Deserialize(reader) as ChannelDestinationToTranslator;
                        }
                        else
                        { reader.Skip(); }
                    }

                    // Consumes the destination's closing tag.
                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes ToType and, when set, MapperId as attributes, then serializes only the settings
        /// object ToType selects; the other six are not written and do not survive a round trip.
        /// Example: ToType ToFile gives ToType="ToFile" and one ChannelDestinationToFile child.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TO_TYPE, this.ToType.ToString());
            // Left out when null or empty, so reading it back gives null rather than an empty
            // string.
            if (!string.IsNullOrEmpty(this.MapperId))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAPPER_ID, this.MapperId);
            }
            
            XmlSerializer serializer = null;
            // A ToType value with no case writes no child element. The settings properties build a
            // default object when empty, so Serialize always receives a non-null instance.
            switch (this.ToType)
            {
                case ToChannelType.LLPClient:
                    serializer = new XmlSerializer(typeof (ChannelDestinationLLPClient));
                    serializer.Serialize(writer, this.LLPClient, XmlUtil.EmptySerializerNamespace);
                    break;
                case ToChannelType.ToChannel:
                    serializer = new XmlSerializer(typeof(ChannelDestinationToChannel));
                    serializer.Serialize(writer, this.ToChannel, XmlUtil.EmptySerializerNamespace);
                    break;
                case ToChannelType.ToDatabase:
                    serializer = new XmlSerializer(typeof(ChannelDestinationToDatabase));
                    serializer.Serialize(writer, this.ToDatabase, XmlUtil.EmptySerializerNamespace);
                    break;
                case ToChannelType.ToFile:
                    serializer = new XmlSerializer(typeof(ChannelDestinationToFile));
                    serializer.Serialize(writer, this.ToFile, XmlUtil.EmptySerializerNamespace);
                    break;
                case ToChannelType.ToHTTPS:
                    serializer = new XmlSerializer(typeof(ChannelDestinationToHTTPS));
                    serializer.Serialize(writer, this.ToHTTPS, XmlUtil.EmptySerializerNamespace);
                    break;
                case ToChannelType.ToPlugin:
                    serializer = new XmlSerializer(typeof(ChannelDestinationToPlugin));
                    serializer.Serialize(writer, this.ToPlugin, XmlUtil.EmptySerializerNamespace);
                    break;
                case ToChannelType.ToTranslator:
                    serializer = new XmlSerializer(typeof(ChannelDestinationToTranslator));
                    serializer.Serialize(writer, this.ToTranslator, XmlUtil.EmptySerializerNamespace);
                    break;
            }
        }

        #endregion

        #region Properties

        public ToChannelType ToType { get; set; }
        public string MapperId { get; set; }

        /// <summary>
        /// Each settings property creates its object on first read when the field is null, so
        /// callers and WriteXml never get null; assigning null only resets it, e.g. setting ToFile
        /// to null and then reading ToFile yields a new ChannelDestinationToFile.
        /// </summary>
        private ChannelDestinationLLPClient _llpClient;
        public ChannelDestinationLLPClient LLPClient
        {
            get { return _llpClient ?? (_llpClient = new ChannelDestinationLLPClient()); }
            set { _llpClient = value; }
        }

        private ChannelDestinationToChannel _toChannel;
        public ChannelDestinationToChannel ToChannel
        {
            get { return _toChannel ?? (_toChannel = new ChannelDestinationToChannel()); }
            set { _toChannel = value; }
        }

        private ChannelDestinationToDatabase _toDatabase;
        public ChannelDestinationToDatabase ToDatabase
        {
            get { return _toDatabase ?? (_toDatabase = new ChannelDestinationToDatabase()); }
            set { _toDatabase = value; }
        }

        private ChannelDestinationToFile _toFile;
        public ChannelDestinationToFile ToFile
        {
            get { return _toFile ?? (_toFile = new ChannelDestinationToFile()); }
            set { _toFile = value; }
        }

        private ChannelDestinationToHTTPS _toHTTPS;
        public ChannelDestinationToHTTPS ToHTTPS
        {
            get { return _toHTTPS ?? (_toHTTPS = new ChannelDestinationToHTTPS()); }
            set { _toHTTPS = value; }
        }

        private ChannelDestinationToPlugin _toPlugin;
        public ChannelDestinationToPlugin ToPlugin
        {
            get { return _toPlugin ?? (_toPlugin = new ChannelDestinationToPlugin()); }
            set { _toPlugin = value; }
        }

        private ChannelDestinationToTranslator _toTranslator;
        public ChannelDestinationToTranslator ToTranslator
        {
            get { return _toTranslator ?? (_toTranslator = new ChannelDestinationToTranslator()); }
            set { _toTranslator = value; }
        }

        #endregion
    }

    // Channel-Destination LLP Client
    public class ChannelDestinationLLPClient
    {
        /// <summary>
        /// LLP client settings, written by XmlSerializer as one element per public property.
        /// Auto-properties start at their type's zero value (an enum's zero value, false, 0 or
        /// null); backed properties start at their field initializers.
        /// </summary>
        public AckErrorHandlingType DstAckErrorHandling { get; set; }

        public AckVerificationType DstAckVerificationType { get; set; }

        public FileEncodingType DstEncoding { get; set; }

        public bool DstEscape { get; set; }

        public EscapeCharacterMethodType DstEscapeMethod { get; set; }

        public int DstHostPort { get; set; }

        public LLPDelimiterType DstLlpNormal { get; set; }

        public MaxReconnectsType DstMaxReconnectsChoiceBox { get; set; }

        public PersistentConnectionType DstPersistentConnectionChoiceBox { get; set; }

        public bool DstRetryOnAckVerificationFailed { get; set; }

        public string DstSslCertificateAuthorityFile { get; set; }

        public string DstSslCertificateKeyFile { get; set; }

        public string DstSslPrivateKeyFile { get; set; }

        public RetryType DstUnlimitedNumberOfRetries { get; set; }

        public bool DstUseSsl { get; set; }


        /// <summary>
        /// The timeouts and intervals here default to 10000 and are plain ints with no range check,
        /// so zero or negative values pass through unchanged.
        /// </summary>
        private int _dstAckReconnectInterval = 10000;
        public int DstAckReconnectInterval
        {
            get { return _dstAckReconnectInterval; }
            set { _dstAckReconnectInterval = value; }
        }

        private int _dstAckTimeout = 10000;
        public int DstAckTimeout
        {
            get { return _dstAckTimeout; }
            set { _dstAckTimeout = value; }
        }

        /// <summary>
        /// Stored as written, placeholder included; nothing in this class expands it.
        /// </summary>
        private string _dstAckVmdPath = "${iguana_dir}\\ack_verify.vmd";
        public string DstAckVmdPath
        {
            get { return _dstAckVmdPath; }
            set { _dstAckVmdPath = value; }
        }

        private int _dstConnectionLostReconnectInterval = 10000;
        public int DstConnectionLostReconnectInterval
        {
            get { return _dstConnectionLostReconnectInterval; }
            set { _dstConnectionLostReconnectInterval = value; }
        }

        private int _dstConnectionTimeout = 10000;
        public int DstConnectionTimeout
        {
            get { return _dstConnectionTimeout; }
            set { _dstConnectionTimeout = value; }
        }

        private bool _dstDisconnectBetweenRetries = true;
        public bool DstDisconnectBetweenRetries
        {
            get { return _dstDisconnectBetweenRetries; }
            set { _dstDisconnectBetweenRetries = value; }
        }

        /// <summary>
        /// The C# literal is a single backslash character.
        /// </summary>
        private string _dstEscapeChar = "\\";
        public string DstEscapeChar
        {
            get { return _dstEscapeChar; }
            set { _dstEscapeChar = value; }
        }

        private string _dstHostAddress = "localhost";
        public string DstHostAddress
        {
            get { return _dstHostAddress; }
            set { _dstHostAddress = value; }
        }

        /// <summary>
        /// The doubled backslashes make these plain text, a backslash followed by hex digits, not
        /// the control characters themselves.
        /// </summary>
        private string _dstLlpEnd = "\\x1C\\x0D";
        public string DstLlpEnd
        {
            get { return _dstLlpEnd; }
            set { _dstLlpEnd = value; }
        }

        private string _dstLlpStart = "\\x0B";
        public string DstLlpStart
        {
            get { return _dstLlpStart; }
            set { _dstLlpStart = value; }
        }

        private int _dstMaxReconnects = 60;
        public int DstMaxReconnects
        {
            get { return _dstMaxReconnects; }
            set { _dstMaxReconnects = value; }
        }

        private int _dstNumberOfRetries = 5;
        public int DstNumberOfRetries
        {
            get { return _dstNumberOfRetries; }
            set { _dstNumberOfRetries = value; }
        }

        private bool _dstRetryOnAckTimeout = true;
        public bool DstRetryOnAckTimeout
        {
            get { return _dstRetryOnAckTimeout; }
            set { _dstRetryOnAckTimeout = value; }
        }

        private bool _dstSslVerifyPeer = true;
        public bool DstSslVerifyPeer
        {
            get { return _dstSslVerifyPeer; }
            set { _dstSslVerifyPeer = value; }
        }

        private bool _dstWaitForAck = true;
        public bool DstWaitForAck
        {
            get { return _dstWaitForAck; }
            set { _dstWaitForAck = value; }
        }
    }

    // Channel-Destination Database
    public class ChannelDestinationToDatabase
    {
        /// <summary>
        /// Database destination settings. Credentials and data source are strings with no default,
        /// so XmlSerializer leaves them out while they are null.
        /// </summary>
        public ActionOnDbErrorType DstActionOnDbError { get; set; }

        public ActionOnParseErrorType DstActionOnParseError { get; set; }

        public DatabaseAPI DstDatabaseApi { get; set; }

        public string DstDatabasePassword { get; set; }

        public string DstDatabaseUserName { get; set; }

        public string DstDataSource { get; set; }

        public DataInsertionOrderType DstInsertSorted { get; set; }

        public MaxReconnectsType DstMaxReconnectsChoiceBox { get; set; }

        public string DstParserVmdPath { get; set; }

        public bool DstRetryNonFatal { get; set; }

        public string DstRetryNonFatalPattern { get; set; }
        
        private int _dstMaxReconnects = 60;
        public int DstMaxReconnects
        {
            get { return _dstMaxReconnects; }
            set { _dstMaxReconnects = value; }
        }

        private int _dstReconnectInterval = 10000;
        public int DstReconnectInterval
        {
            get { return _dstReconnectInterval; }
            set { _dstReconnectInterval = value; }
        }

        /// <summary>
        /// Retry delay defaults to 2 and retry limit to 10; neither is range-checked.
        /// </summary>
        private int _dstRetryNonFatalDelay = 2;

        public int DstRetryNonFatalDelay
        {
            get { return _dstRetryNonFatalDelay; }
            set { _dstRetryNonFatalDelay = value; }
        }

        private int _dstRetryNonFatalLimit = 10;

        public int DstRetryNonFatalLimit
        {
            get { return _dstRetryNonFatalLimit; }
            set { _dstRetryNonFatalLimit = value; }
        }



    }

    // Channel-Destination File
    public class ChannelDestinationToFile
    {
        /// <summary>
        /// File destination settings, with the FTP fields kept beside the local output fields in
        /// one flat bag; only the backed properties further down have non-zero defaults.
        /// </summary>
        public FileEncodingType DstEncoding { get; set; }

        public bool DstEscape { get; set; }

        public EscapeCharacterMethodType DstEscapeMethod { get; set; }

        public FileIDType DstFileIdType { get; set; }

        public MaxReconnectsType DstFtpMaxReconnectsChoiceBox { get; set; }

        public string DstFtpPassword { get; set; }

        public string DstFtpPath { get; set; }

        public int DstFtpPort { get; set; }

        public FTPProtocolType DstFtpProtocol { get; set; }

        public FTPOverrideType DstFtpOverride { get; set; }

        public string DstFtpSecureShellHostFingerprint { get; set; }

        public AuthenticationType DstFtpSecureShellPasswordAuthentication { get; set; }

        public string DstFtpSecureShellPrivateKeyFile { get; set; }

        public string DstFtpSecureShellPublicKeyFile { get; set; }

        public bool DstFtpSecureShellVerifyHostFingerprint { get; set; }

        public string DstFtpServer { get; set; }

        public string DstFtpSslCertificateAuthorityFile { get; set; }

        public string DstFtpSslCertificateKeyFile { get; set; }

        public string DstFtpSslPrivateKeyFile { get; set; }

        public bool DstFtpSslVerifyPeer { get; set; }

        public string DstFtpUsername { get; set; }

        public int DstNextFileIndex { get; set; }

        public string DstOutputDirectory { get; set; }

        public string DstOutputFilenameMask { get; set; }

        public string DstSingleOutputFilename { get; set; }

        public bool DstUseFtp { get; set; }

        public MessageDestinationType DstWriteToSeparateFile { get; set; }


        private int _dstCountOfPaddedDigit = 5;
        public int DstCountOfPaddedDigit
        {
            get { return _dstCountOfPaddedDigit; }
            set { _dstCountOfPaddedDigit = value; }
        }

        private string _dstEscapeChar = "\\";
        public string DstEscapeChar
        {
            get { return _dstEscapeChar; }
            set { _dstEscapeChar = value; }
        }

        private int _dstFtpMaxReconnects = 60;
        public int DstFtpMaxReconnects
        {
            get { return _dstFtpMaxReconnects; }
            set { _dstFtpMaxReconnects = value; }
        }

        private int _dstFtpReconnectInterval = 10000;
        public int DstFtpReconnectInterval
        {
            get { return _dstFtpReconnectInterval; }
            set { _dstFtpReconnectInterval = value; }
        }

        private bool _dstFtpUseRemoteTempFile = true;
        public bool DstFtpUseRemoteTempFile
        {
            get { return _dstFtpUseRemoteTempFile; }
            set { _dstFtpUseRemoteTempFile = value; }
        }

        private bool _dstKeepLocalFile = true;
        public bool DstKeepLocalFile
        {
            get { return _dstKeepLocalFile; }
            set { _dstKeepLocalFile = value; }
        }

        /// <summary>
        /// Default extension text is tmp, without a leading dot.
        /// </summary>
        private string _dstTemporaryFileExtensions = "tmp";
        public string DstTemporaryFileExtensions
        {
            get { return _dstTemporaryFileExtensions; }
            set { _dstTemporaryFileExtensions = value; }
        }

    }

    // Channel-Destination HTTPS
    public class ChannelDestinationToHTTPS
    {
        /// <summary>
        /// HTTPS destination settings; the port has no default and serializes as 0 until set.
        /// </summary>
        public string DstRemoteChannelName { get; set; }

        public string DstRemoteHost { get; set; }

        public int DstRemotePort { get; set; }

        public string DstSslCertificateAuthorityFile { get; set; }

        public string DstSslCertificateKeyFile { get; set; }

        public string DstSslPrivateKeyFile { get; set; }

        public bool DstSslVerifyPeer { get; set; }


        /// <summary>
        /// Defaults to 5000, half the 10000 used for the timeouts in the other settings classes.
        /// </summary>
        private int _dstHttpTimeout = 5000;
        public int DstHttpTimeout
        {
            get { return _dstHttpTimeout; }
            set { _dstHttpTimeout = value; }
        }
    }

    // Channel-Destination Plugin
    public class ChannelDestinationToPlugin
    {
        /// <summary>
        /// Plugin destination settings. Several names here have no Dst prefix or use Dest, and
        /// XmlSerializer uses property names as element names, so renaming any of them changes the
        /// XML it reads and writes.
        /// </summary>
        public DatabaseAPI API { get; set; }

        public string CustomFields { get; set; }

        public string Database { get; set; }

        public MaxReconnectsType DestMaxReconnectsChoiceBox { get; set; }

        public bool DoPurge { get; set; }

        public string DstExecutablePath { get; set; }

        public WorkingDirectoryType DstUseDefaultWorkingDirectory { get; set; }

        public string DstWorkingDirectory { get; set; }

        public bool LoggingActive { get; set; }

        public string Password { get; set; }

        public string Tablename { get; set; }

        public string Username { get; set; }


        private int _destMaxReconnects = 60;
        public int DestMaxReconnects
        {
            get { return _destMaxReconnects; }
            set { _destMaxReconnects = value; }
        }

        private int _destReconnectInterval = 10000;
        public int DestReconnectInterval
        {
            get { return _destReconnectInterval; }
            set { _destReconnectInterval = value; }
        }

        private bool _dstAutoRun = true;
        public bool DstAutoRun
        {
            get { return _dstAutoRun; }
            set { _dstAutoRun = value; }
        }

        /// <summary>
        /// Default parameter text with four dollar-delimited placeholders, stored verbatim.
        /// </summary>
        private string _dstProgramParameters = "$hostname$ $port$ $channel$ $component$";
        public string DstProgramParameters
        {
            get { return _dstProgramParameters; }
            set { _dstProgramParameters = value; }
        }

        private int _dstRpcTimeOut = 10000;
        public int DstRpcTimeOut
        {
            get { return _dstRpcTimeOut; }
            set { _dstRpcTimeOut = value; }
        }

        private int _dstShutdownTimeOut = 10000;
        public int DstShutdownTimeOut
        {
            get { return _dstShutdownTimeOut; }
            set { _dstShutdownTimeOut = value; }
        }

        private int _dstStartupTimeOut = 10000;
        public int DstStartupTimeOut
        {
            get { return _dstStartupTimeOut; }
            set { _dstStartupTimeOut = value; }
        }

        private int _purgeTime = 1;
        public int PurgeTime
        {
            get { return _purgeTime; }
            set { _purgeTime = value; }
        }
    }

    // Channel-Destination Translator
    public class ChannelDestinationToTranslator
    {
        /// <summary>
        /// Translator destination settings: MainContent, null by default and then left out by
        /// XmlSerializer, and DstUseMostRecent, true by default.
        /// </summary>
        public string MainContent { get; set; }

        private bool _dstUseMostRecent = true;
        public bool DstUseMostRecent
        {
            get { return _dstUseMostRecent; }
            set { _dstUseMostRecent = value; }
        }
    }

    /// <summary>
    /// Message filter of a channel, read and written by hand like Channel. Attributes hold the
    /// settings and an optional MainContent child holds the text; Channel writes this element only
    /// when its UseMessageFilter is true.
    /// </summary>
    public class ChannelFilter : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_FILTER_AFTER_LOGGING = "FilterAfterLogging";
        public const string XML_ATTRIBUTE_FILTER_TYPE = "FilterType";
        public const string XML_ATTRIBUTE_MAPPER_ID = "MapperId";
        public const string XML_ATTRIBUTE_MILESTONE = "Milestone";
        public const string XML_ATTRIBUTE_FILTER_USE_MOST_RECENT = "FilterUseMostRecent";
        public const string XML_ATTRIBUTE_LOG_PRE_POST_FILTER_MESSAGE = "LogPrePostFilterMessage";

        public const string XML_ELEMENT_MAIN_CONTENT = "MainContent";

        #endregion

        #region IXmlSerializable interface

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Same shape as Channel.ReadXml: attributes, then children up to the closing tag, with
        /// only MainContent recognised and every other child skipped. A later MainContent element
        /// overwrites an earlier one.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // After and Translator are passed as the fallback values for the two enums.
                this.FilterAfterLogging = EnumUtil.TryParse<FilterLoggingType>(reader[XML_ATTRIBUTE_FILTER_AFTER_LOGGING], FilterLoggingType.After);
                this.FilterType = EnumUtil.TryParse<FilterType>(reader[XML_ATTRIBUTE_FILTER_TYPE], Iguana.UI.Presentation.FilterType.Translator);
                this.MapperId = reader[XML_ATTRIBUTE_MAPPER_ID];
                this.Milestone = reader[XML_ATTRIBUTE_MILESTONE];
                this.FilterUseMostRecent = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_FILTER_USE_MOST_RECENT]);
                this.LogPrePostFilterMessage = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_LOG_PRE_POST_FILTER_MESSAGE]);

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_MAIN_CONTENT)
                        {
                            this.MainContent = reader.ReadElementString();
                        }
                        else
                        { reader.Skip(); }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        /// <summary>
        /// Writes attributes and at most one child into the element Channel has opened.
        /// FilterAfterLogging and FilterType are always written; the rest only when not null, empty
        /// or false.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_FILTER_AFTER_LOGGING, this.FilterAfterLogging.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_FILTER_TYPE, this.FilterType.ToString());
            if (!String.IsNullOrEmpty(this.MapperId))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAPPER_ID, this.MapperId);
            }

            if (!String.IsNullOrEmpty(this.Milestone))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MILESTONE, this.Milestone);
            }

            // The two flags are written only when true; when false the attribute is absent, and
            // ReadXml then passes null to FormatUtil.TryParseBool for it.
            if (this.FilterUseMostRecent)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_FILTER_USE_MOST_RECENT, this.FilterUseMostRecent.ToString());
            }

            if (this.LogPrePostFilterMessage)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_LOG_PRE_POST_FILTER_MESSAGE, this.LogPrePostFilterMessage.ToString());
            }

            // Empty or null text writes no element, so reading it back leaves MainContent as it
            // was.
            if (!String.IsNullOrEmpty(this.MainContent))
            {
                writer.WriteElementString(XML_ELEMENT_MAIN_CONTENT, this.MainContent);
            }
        }

        #endregion

        public FilterLoggingType FilterAfterLogging { get; set; }

        public FilterType FilterType { get; set; }

        public string MapperId { get; set; }

        public string Milestone { get; set; }

        public string MainContent { get; set; }

        /// <summary>
        /// Both flags start true for a new filter, which is what a constructor-built Channel
        /// carries when no Filter element is read.
        /// </summary>
        private bool _filterUseMostRecent = true;
        public bool FilterUseMostRecent
        {
            get { return _filterUseMostRecent; }
            set { _filterUseMostRecent = value; }
        }

        private bool _logPrePostFilterMessage = true;
        public bool LogPrePostFilterMessage
        {
            get { return _logPrePostFilterMessage; }
            set { _logPrePostFilterMessage = value; }
        }
    }
}
