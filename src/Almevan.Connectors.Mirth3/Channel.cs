using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Linq;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    ///     Mirth3 Channel that will be used to generate a Mirth3 Channel Xml string.
    /// </summary>
    public class Channel : IXmlSerializable
    {
        #region Constants

        public const string VERSION = "3.0.1";

        public const string XML_ATTRIBUTE_VERSION = "version";

        public const string XML_ELEMENT_ID = "id";

        public const string XML_ELEMENT_NEXT_META_DATA_ID = "nextMetaDataId";

        public const string XML_ELEMENT_NAME = "name";

        public const string XML_ELEMENT_DESCRIPTION = "description";

        public const string XML_ELEMENT_ENABLED = "enabled";

        public const string XML_ELEMENT_LAST_MODIFIED = "lastModified";

        public const string XML_ELEMENT_REVISION = "revision";

        public const string XML_ELEMENT_SOURCE_CONNECTOR = "sourceConnector";

        public const string XML_ELEMENT_DESTINATION_CONNECTORS = "destinationConnectors";

        public const string XML_ELEMENT_CONNECTOR = "connector";

        public const string XML_ELEMENT_PRE_PROCESSING_SCRIPT = "preprocessingScript";

        public const string XML_ELEMENT_POST_PROCESSING_SCRIPT = "postprocessingScript";

        public const string XML_ELEMENT_DEPLOY_SCRIPT = "deployScript";

        public const string XML_ELEMENT_SHUTDOWN_SCRIPT = "shutdownScript";

        public const string XML_ELEMENT_PROPERTIES = "properties";

        #endregion Constants

        #region Fields

        private ChannelProperties _properties;

        private Connector _sourceConnector;

        private List<Connector> _destinationConnectors;

        #endregion Fields

        #region Properties

        /// <summary>
        ///     Gets or sets the version.
        /// </summary>
        /// <value>
        ///     The version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        ///     Gets or sets the id.
        /// </summary>
        /// <value>
        ///     The id.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        ///     Gets or sets the next meta data id.
        /// </summary>
        /// <value>
        ///     The next meta data id.
        /// </value>
        public int NextMetaDataId { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        ///     Gets or sets the description.
        /// </summary>
        /// <value>
        ///     The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="Channel" /> is enabled.
        /// </summary>
        /// <value>
        ///     <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled { get; set; }

        /// <summary>
        ///     Gets or sets the revision.
        /// </summary>
        /// <value>
        ///     The revision.
        /// </value>
        public string Revision { get; set; }

        /// <summary>
        ///     Gets or sets the pre processing script.
        /// </summary>
        /// <value>
        ///     The pre processing script.
        /// </value>
        public string PreProcessingScript { get; set; }

        /// <summary>
        ///     Gets or sets the post processing script.
        /// </summary>
        /// <value>
        ///     The post processing script.
        /// </value>
        public string PostProcessingScript { get; set; }

        /// <summary>
        ///     Gets or sets the deploy script.
        /// </summary>
        /// <value>
        ///     The deploy script.
        /// </value>
        public string DeployScript { get; set; }

        /// <summary>
        ///     Gets or sets the shutdown script.
        /// </summary>
        /// <value>
        ///     The shutdown script.
        /// </value>
        public string ShutdownScript { get; set; }

        /// <summary>
        ///     Gets or sets the last modified.
        /// </summary>
        /// <value>
        ///     The last modified.
        /// </value>
        public TimeAndTimezone LastModified { get; set; }


        /// <summary>
        ///     Gets or sets the source connector.
        /// </summary>
        /// <value>
        ///     The source connector.
        /// </value>
        public Connector SourceConnector
        {
            get
            {
                if (_sourceConnector == null)
                {
                    _sourceConnector = new Connector();
                }

                return _sourceConnector;
            }
            set { _sourceConnector = value; }
        }


        /// <summary>
        ///     Gets or sets the destination connectors.
        /// </summary>
        /// <value>
        ///     The destination connectors.
        /// </value>
        public List<Connector> DestinationConnectors
        {
            get
            {
                if (_destinationConnectors == null)
                {
                    _destinationConnectors = new List<Connector>();
                }

                return _destinationConnectors;
            }
            set { _destinationConnectors = value; }
        }

        /// <summary>
        ///     Contains a destination connector.
        /// </summary>
        public bool ContainsDestinationConnector => _destinationConnectors != null && DestinationConnectors.Count > 0;

        /// <summary>
        ///     Gets or sets the properties.
        /// </summary>
        /// <value>
        ///     The properties.
        /// </value>
        public ChannelProperties Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new ChannelProperties();
                }

                return _properties;
            }
            set { _properties = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [clear global channel map].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [clear global channel map]; otherwise, <c>false</c>.
        /// </value>
        public bool ClearGlobalChannelMap
        {
            get { return Properties.ClearGlobalChannelMap; }
            set { Properties.ClearGlobalChannelMap = value; }
        }

        /// <summary>
        ///     Gets or sets the message storage mode.
        /// </summary>
        /// <value>
        ///     The message storage mode.
        /// </value>
        public string MessageStorageMode
        {
            get { return Properties.MessageStorageMode; }
            set { Properties.MessageStorageMode = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [encrypt data].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [encrypt data]; otherwise, <c>false</c>.
        /// </value>
        public bool EncryptData
        {
            get { return Properties.EncryptData; }
            set { Properties.EncryptData = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [remove content on completion].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [remove content on completion]; otherwise, <c>false</c>.
        /// </value>
        public bool RemoveContentOnCompletion
        {
            get { return Properties.RemoveContentOnCompletion; }
            set { Properties.RemoveContentOnCompletion = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [remove attachments on completion].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [remove attachments on completion]; otherwise, <c>false</c>.
        /// </value>
        public bool RemoveAttachmentsOnCompletion
        {
            get { return Properties.RemoveAttachmentsOnCompletion; }
            set { Properties.RemoveAttachmentsOnCompletion = value; }
        }

        /// <summary>
        ///     Gets or sets the initial state.
        /// </summary>
        /// <value>
        ///     The initial state.
        /// </value>
        public string InitialState
        {
            get { return Properties.InitialState; }
            set { Properties.InitialState = value; }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [store attachments].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [store attachments]; otherwise, <c>false</c>.
        /// </value>
        public bool StoreAttachments
        {
            get { return Properties.StoreAttachments; }
            set { Properties.StoreAttachments = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [archive enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [archive enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ArchiveEnabled
        {
            get { return Properties.ArchiveEnabled; }
            set { Properties.ArchiveEnabled = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the connector by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public Connector GetConnectorByName(string name)
        {
            if (_sourceConnector != null && SourceConnector.Name == name)
            {
                return SourceConnector;
            }

            if (_destinationConnectors != null)
            {
                return DestinationConnectors.FirstOrDefault(p => p.Name == name);
            }

            return null;
        }

        /// <summary>
        ///     This method is reserved and should not be used.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        ///     Generates a object from its XML representation.
        /// </summary>
        /// <param name="reader">
        ///     The <see cref="T:System.Xml.XmlReader" /> stream from which the object is deserialized.
        /// </param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;
                Version = reader[XML_ATTRIBUTE_VERSION];
                reader.ReadStartElement();
               if (!isEmpty)
               {
                   while (reader.MoveToContent() == XmlNodeType.Element)
                   {
                       if (reader.LocalName == XML_ELEMENT_ID)
                       {
                           Id = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_NEXT_META_DATA_ID)
                       {
                           NextMetaDataId = reader.ReadElementString().TryParseInt();
                       }
                       else if (reader.LocalName == XML_ELEMENT_NAME)
                       {
                           Name = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_DESCRIPTION)
                       {
                           Description = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_ENABLED)
                       {
                           Enabled = reader.ReadElementString().TryParseBool();
                       }
                       else if (reader.LocalName == XML_ELEMENT_LAST_MODIFIED)
                       {
                           LastModified = new TimeAndTimezone();
                           LastModified.ReadXml(reader);
                       }
                       else if (reader.LocalName == XML_ELEMENT_REVISION)
                       {
                           Revision = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_SOURCE_CONNECTOR)
                       {
                           SourceConnector.ReadXml(reader);
                       }
                       else if (reader.LocalName == XML_ELEMENT_DESTINATION_CONNECTORS)
                       {
                           var isEmptyConnectors = reader.IsEmptyElement;
                           reader.ReadStartElement();
                           if (!isEmptyConnectors)
                           {
                               while (reader.MoveToContent() == XmlNodeType.Element)
                               {
                                   if (reader.LocalName == XML_ELEMENT_CONNECTOR)
                                   {
                                       var item = new Connector();
                                       item.ReadXml(reader);
                                       DestinationConnectors.Add(item);
                                   }
                                   else
                                   {
                                       reader.Skip();
                                   }
                               }
                               reader.ReadEndElement();
                           }
                       }
                       else if (reader.LocalName == XML_ELEMENT_PRE_PROCESSING_SCRIPT)
                       {
                           PreProcessingScript = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_POST_PROCESSING_SCRIPT)
                       {
                           PostProcessingScript = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_DEPLOY_SCRIPT)
                       {
                           DeployScript = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_SHUTDOWN_SCRIPT)
                       {
                           ShutdownScript = reader.ReadElementString();
                       }
                       else if (reader.LocalName == XML_ELEMENT_PROPERTIES)
                       {
                           Properties.ReadXml(reader);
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

        /// <summary>
        ///     Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">
        ///     The <see cref="T:System.Xml.XmlWriter" /> stream to which the object is serialized.
        /// </param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
            writer.WriteElementString(XML_ELEMENT_ID, Id);
            writer.WriteElementString(XML_ELEMENT_NEXT_META_DATA_ID, NextMetaDataId.ToString());
            writer.WriteElementString(XML_ELEMENT_NAME, Name);
            writer.WriteElementString(XML_ELEMENT_DESCRIPTION, Description);
            writer.WriteElementString(XML_ELEMENT_ENABLED, Enabled.ToString());
            writer.WriteXmlSerializable(XML_ELEMENT_LAST_MODIFIED, LastModified);

            writer.WriteElementString(XML_ELEMENT_REVISION, Revision);
            writer.WriteXmlSerializable(XML_ELEMENT_SOURCE_CONNECTOR, SourceConnector);
            if (ContainsDestinationConnector)
            {
                writer.WriteStartElement(XML_ELEMENT_DESTINATION_CONNECTORS);
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_CONNECTOR, DestinationConnectors);
                writer.WriteEndElement();
            }

            writer.WriteElementString(XML_ELEMENT_PRE_PROCESSING_SCRIPT, PreProcessingScript);
            writer.WriteElementString(XML_ELEMENT_POST_PROCESSING_SCRIPT, PostProcessingScript);
            writer.WriteElementString(XML_ELEMENT_DEPLOY_SCRIPT, DeployScript);
            writer.WriteElementString(XML_ELEMENT_SHUTDOWN_SCRIPT, ShutdownScript);
            writer.WriteXmlSerializable(XML_ELEMENT_PROPERTIES, Properties);
        }

        #endregion Methods
    }
}
