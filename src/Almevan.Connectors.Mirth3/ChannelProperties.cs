using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using System.Collections.Generic;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    ///     Mirth3 Channel Properties that will be used to generate a Mirth3 Channel Properties Xml string.
    /// </summary>
    public class ChannelProperties : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_CLASS = "class";

        public const string XML_ELEMENT_CLEAR_GLOBAL_CHANNEL_MAP = "clearGlobalChannelMap";

        public const string XML_ELEMENT_MESSAGE_STORAGE_MODE = "messageStorageMode";

        public const string XML_ELEMENT_ENCRYPT_DATA = "encryptData";

        public const string XML_ELEMENT_REMOVE_CONTENT_ON_COMPLETION = "removeContentOnCompletion";

        public const string XML_ELEMENT_REMOVE_ATTACHMENTS_ON_COMPLETION = "removeAttachmentsOnCompletion";

        public const string XML_ELEMENT_INITIAL_STATE = "initialState";

        public const string XML_ELEMENT_STORE_ATTACHMENTS = "storeAttachments";

        public const string XML_ELEMENT_TAGS = "tags";

        public const string XML_ELEMENT_META_DATA_COLUMNS = "metaDataColumns";

        public const string XML_ELEMENT_META_DATA_COLUMN = "metaDataColumn";

        public const string XML_ELEMENT_ATTACHMENT_PROPERTIES = "attachmentProperties";

        public const string XML_ELEMENT_ARCHIVED_ENABLED = "archiveEnabled";

        public const string XML_CLASS_LINKED_HASH_SET = "linked-hash-set";

        #endregion Constants

        #region Fields

        /// <summary>
        ///     Is a <see cref="LinkedHashSet" /> object.
        /// </summary>
        private IElementList _tags;

        private AttachmentProperties _attachmentProperties;

        private List<MetaDataColumn> _metaDataColumns;

        #endregion Fields

        #region Properties

        /// <summary>
        ///     Gets or sets a value indicating whether [clear global channel map].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [clear global channel map]; otherwise, <c>false</c>.
        /// </value>
        public bool ClearGlobalChannelMap { get; set; }

        /// <summary>
        ///     Gets or sets the message storage mode.
        /// </summary>
        /// <value>
        ///     The message storage mode.
        /// </value>
        public string MessageStorageMode { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [encrypt data].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [encrypt data]; otherwise, <c>false</c>.
        /// </value>
        public bool EncryptData { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [remove content on completion].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [remove content on completion]; otherwise, <c>false</c>.
        /// </value>
        public bool RemoveContentOnCompletion { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [remove attachments on completion].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [remove attachments on completion]; otherwise, <c>false</c>.
        /// </value>
        public bool RemoveAttachmentsOnCompletion { get; set; }

        /// <summary>
        ///     Gets or sets the initial state.
        /// </summary>
        /// <value>
        ///     The initial state.
        /// </value>
        public string InitialState { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [store attachments].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [store attachments]; otherwise, <c>false</c>.
        /// </value>
        public bool StoreAttachments { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [archive enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [archive enabled]; otherwise, <c>false</c>.
        /// </value>
        public bool ArchiveEnabled { get; set; }

        /// <summary>
        ///     Gets or sets the tags.
        /// </summary>
        /// <value>
        ///     The tags.
        /// </value>
        public IElementList Tags
        {
            get
            {
                if (_tags == null)
                {
                    _tags = new LinkedHashSet();
                }

                return _tags;
            }
            set { _tags = value; }
        }

        /// <summary>
        ///     Gets or sets the attachment properties.
        /// </summary>
        /// <value>
        ///     The attachment properties.
        /// </value>
        public AttachmentProperties AttachmentProperties
        {
            get
            {
                if (_attachmentProperties == null)
                {
                    _attachmentProperties = new AttachmentProperties();
                }

                return _attachmentProperties;
            }
            set { _attachmentProperties = value; }
        }

        /// <summary>
        ///     Gets or sets the meta data columns.
        /// </summary>
        /// <value>
        ///     The meta data columns.
        /// </value>
        public List<MetaDataColumn> MetaDataColumns
        {
            get
            {
                if (_metaDataColumns == null)
                {
                    _metaDataColumns = new List<MetaDataColumn>();
                }

                return _metaDataColumns;
            }
            set { _metaDataColumns = value; }
        }

        /// <summary>
        ///     Contains a meta data column.
        /// </summary>
        public bool ContainsMetaDataColumn => _metaDataColumns != null && MetaDataColumns.Count > 0;

        #endregion Properties

        #region Methods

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
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_CLEAR_GLOBAL_CHANNEL_MAP)
                        {
                            ClearGlobalChannelMap = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_MESSAGE_STORAGE_MODE)
                        {
                            MessageStorageMode = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_ENCRYPT_DATA)
                        {
                            EncryptData = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_REMOVE_CONTENT_ON_COMPLETION)
                        {
                            RemoveContentOnCompletion = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_REMOVE_ATTACHMENTS_ON_COMPLETION)
                        {
                            RemoveAttachmentsOnCompletion = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_INITIAL_STATE)
                        {
                            InitialState = reader.ReadElementString();
                        }
                        else if (reader.LocalName == XML_ELEMENT_STORE_ATTACHMENTS)
                        {
                            StoreAttachments = reader.ReadElementString().TryParseBool();
                        }
                        else if (reader.LocalName == XML_ELEMENT_TAGS)
                        {
                            var @class = reader[XML_ATTRIBUTE_CLASS];
                            if (@class == XML_CLASS_LINKED_HASH_SET)
                            {
                                Tags = new LinkedHashSet();
                                (Tags as LinkedHashSet).ReadXml(reader);
                            }
                            else
                            {
                                reader.Skip();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_META_DATA_COLUMNS)
                        {
                            var isEmptyMetaDataColumns = reader.IsEmptyElement;
                            reader.ReadStartElement();
                            if (!isEmptyMetaDataColumns)
                            {
                                while (reader.MoveToContent() == XmlNodeType.Element)
                                {
                                    if (reader.LocalName == XML_ELEMENT_META_DATA_COLUMN)
                                    {
                                        var item = new MetaDataColumn();
                                        item.ReadXml(reader);
                                        MetaDataColumns.Add(item);
                                    }
                                    else
                                    {
                                        reader.Skip();
                                    }
                                }
                                reader.ReadEndElement();
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_ATTACHMENT_PROPERTIES)
                        {
                            AttachmentProperties.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_ARCHIVED_ENABLED)
                        {
                            ArchiveEnabled = reader.ReadElementString().TryParseBool();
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
            writer.WriteElementString(XML_ELEMENT_CLEAR_GLOBAL_CHANNEL_MAP, ClearGlobalChannelMap.ToString());
            writer.WriteElementString(XML_ELEMENT_MESSAGE_STORAGE_MODE, MessageStorageMode);
            writer.WriteElementString(XML_ELEMENT_ENCRYPT_DATA, EncryptData.ToString());
            writer.WriteElementString(XML_ELEMENT_REMOVE_CONTENT_ON_COMPLETION, RemoveContentOnCompletion.ToString());
            writer.WriteElementString(XML_ELEMENT_REMOVE_ATTACHMENTS_ON_COMPLETION,
                RemoveAttachmentsOnCompletion.ToString());
            writer.WriteElementString(XML_ELEMENT_INITIAL_STATE, InitialState);
            writer.WriteElementString(XML_ELEMENT_STORE_ATTACHMENTS, StoreAttachments.ToString());

            writer.WriteStartElement(XML_ELEMENT_TAGS);
            Tags.WriteXml(writer);
            writer.WriteEndElement();

            if (ContainsMetaDataColumn)
            {
                writer.WriteStartElement(XML_ELEMENT_META_DATA_COLUMNS);
                foreach (var item in MetaDataColumns)
                {
                    writer.WriteStartElement(XML_ELEMENT_META_DATA_COLUMN);
                    item.WriteXml(writer);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteStartElement(XML_ELEMENT_ATTACHMENT_PROPERTIES);
            AttachmentProperties.WriteXml(writer);
            writer.WriteEndElement();
            writer.WriteElementString(XML_ELEMENT_ARCHIVED_ENABLED, ArchiveEnabled.ToString());
        }

        #endregion Methods
    }
}
