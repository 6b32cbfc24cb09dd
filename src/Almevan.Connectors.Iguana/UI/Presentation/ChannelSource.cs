/*
 * Holds the source part of an Iguana channel and reads and writes it as XML through
 * IXmlSerializable. The element carries FromType and an optional MapperId as attributes, with one
 * child element per source-type settings block, named after the settings class. ReadXml fills
 * whichever blocks it finds and skips unknown children, while WriteXml emits only the block
 * selected by FromType. Each settings property creates a default instance on first read, so
 * callers and the serializer never receive null.
 */
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Source component of an Iguana channel: its type, the translator (mapper) behind it and the settings of each source type.
    /// </summary>
    public class ChannelSource : IXmlSerializable
    {
        #region Constants

        /// <summary>
        /// Attribute names shared by ReadXml and WriteXml. Renaming one changes the XML format, and
        /// XML written with the old name then loses that value on read.
        /// </summary>
        public const string XML_ATTRIBUTE_FROM_TYPE = "FromType";
        public const string XML_ATTRIBUTE_MAPPER_ID = "MapperId";

        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the lazily created settings blocks. They stay null until first read
        /// or assignment.
        /// </summary>
        private ChannelSourceLLPListener _llpListener;
        private ChannelSourceFromChannel _fromChannel;
        private ChannelSourceFromDatabase _fromDatabase;
        private ChannelSourceFromFile _fromFile;
        private ChannelSourceFromHTTPS _fromHTTPS;
        private ChannelSourceFromPlugin _fromPlugin;
        private ChannelSourceFromTranslator _fromTranslator;

        #endregion

        #region IXmlSerializable interface

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag. An empty element has
                // no content and no end tag, so ReadEndElement must be skipped for it.
                var isEmptyElement = reader.IsEmptyElement;
                // LLPListener is the fallback value given to EnumUtil.TryParse.
                this.FromType = EnumUtil.TryParse<FromChannelType>(reader[XML_ATTRIBUTE_FROM_TYPE], FromChannelType.LLPListener);
                // The XmlReader indexer returns null when the attribute is absent, so MapperId
                // stays null rather than empty.
                this.MapperId = reader[XML_ATTRIBUTE_MAPPER_ID];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // MoveToContent skips whitespace and comments, and the loop ends at this
                    // element's end tag. XmlSerializer.Deserialize consumes each matched child
                    // whole and leaves the reader on the next node, so the loop advances without
                    // explicit reads.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // Children are matched by local name against the settings class names. For
                        // example, an element named ChannelSourceFromFile fills FromFile.
                        if (reader.LocalName == typeof(ChannelSourceLLPListener).Name)
                        {
                            this.LLPListener = new XmlSerializer(typeof(ChannelSourceLLPListener)).Deserialize(reader) as ChannelSourceLLPListener;
                        }
                        else if (reader.LocalName == typeof(ChannelSourceFromChannel).Name)
                        {
                            this.FromChannel = new XmlSerializer(typeof(ChannelSourceFromChannel)).Deserialize(reader) as ChannelSourceFromChannel;
                        }
                        else if (reader.LocalName == typeof(ChannelSourceFromDatabase).Name)
                        {
                            this.FromDatabase = new XmlSerializer(typeof(ChannelSourceFromDatabase)).Deserialize(reader) as ChannelSourceFromDatabase;
                        }
                        else if (reader.LocalName == typeof(ChannelSourceFromFile).Name)
                        {
                            this.FromFile = new XmlSerializer(typeof(ChannelSourceFromFile)).Deserialize(reader) as ChannelSourceFromFile;
                        }
                        else if (reader.LocalName == typeof(ChannelSourceFromHTTPS).Name)
                        {
                            this.FromHTTPS = new XmlSerializer(typeof(ChannelSourceFromHTTPS)).Deserialize(reader) as ChannelSourceFromHTTPS;
                        }
                        else if (reader.LocalName == typeof(ChannelSourceFromPlugin).Name)
                        {
                            this.FromPlugin = new XmlSerializer(typeof(ChannelSourceFromPlugin)).Deserialize(reader) as ChannelSourceFromPlugin;
                        }
                        else if (reader.LocalName == typeof(ChannelSourceFromTranslator).Name)
                        {
                            this.FromTranslator = new XmlSerializer(typeof(ChannelSourceFromTranslator)).Deserialize(reader) as ChannelSourceFromTranslator;
                        }
                        else
                        {
                            // Unknown children are skipped together with their content, so extra
                            // elements do not stop the read.
                            reader.Skip();
                        }
                    }

                    // Consumes this element's end tag so the caller's reader continues after it.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Attributes are written first because they must precede any child element. FromType
            // is always written, MapperId only when it is non-empty.
            writer.WriteAttributeString(XML_ATTRIBUTE_FROM_TYPE, this.FromType.ToString());
            if (!string.IsNullOrEmpty(this.MapperId))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_MAPPER_ID, this.MapperId);
            }

            // Only the settings block matching FromType is written. Example: with FromType
            // FromFile and a FromDatabase block read earlier, saving emits just
            // ChannelSourceFromFile, so the database settings are absent on the next read. A
            // FromType outside these seven cases writes no child at all.
            switch (this.FromType)
            {
                case FromChannelType.LLPListener:
                    // The lazy getter always supplies an object, so an untouched block is written
                    // with its defaults, such as SrcConnectionTimeout 10000.
                    new XmlSerializer(typeof(ChannelSourceLLPListener)).Serialize(writer, this.LLPListener, XmlUtil.EmptySerializerNamespace);
                    break;
                case FromChannelType.FromChannel:
                    new XmlSerializer(typeof(ChannelSourceFromChannel)).Serialize(writer, this.FromChannel, XmlUtil.EmptySerializerNamespace);
                    break;
                case FromChannelType.FromDatabase:
                    new XmlSerializer(typeof(ChannelSourceFromDatabase)).Serialize(writer, this.FromDatabase, XmlUtil.EmptySerializerNamespace);
                    break;
                case FromChannelType.FromFile:
                    new XmlSerializer(typeof(ChannelSourceFromFile)).Serialize(writer, this.FromFile, XmlUtil.EmptySerializerNamespace);
                    break;
                case FromChannelType.FromHTTPS:
                    new XmlSerializer(typeof(ChannelSourceFromHTTPS)).Serialize(writer, this.FromHTTPS, XmlUtil.EmptySerializerNamespace);
                    break;
                case FromChannelType.FromPlugin:
                    new XmlSerializer(typeof(ChannelSourceFromPlugin)).Serialize(writer, this.FromPlugin, XmlUtil.EmptySerializerNamespace);
                    break;
                case FromChannelType.FromTranslator:
                    new XmlSerializer(typeof(ChannelSourceFromTranslator)).Serialize(writer, this.FromTranslator, XmlUtil.EmptySerializerNamespace);
                    break;
            }
        }

        #endregion

        #region Properties

        public FromChannelType FromType { get; set; }

        public string MapperId { get; set; }

        public ChannelSourceLLPListener LLPListener
        {
            // Never returns null: reading an unset block creates and keeps a default instance.
            // Assigning null makes the next read create a fresh one.
            get { return _llpListener ?? (_llpListener = new ChannelSourceLLPListener()); }
            set { _llpListener = value; }
        }

        public ChannelSourceFromChannel FromChannel
        {
            get { return _fromChannel ?? (_fromChannel = new ChannelSourceFromChannel()); }
            set { _fromChannel = value; }
        }

        public ChannelSourceFromDatabase FromDatabase
        {
            get { return _fromDatabase ?? (_fromDatabase = new ChannelSourceFromDatabase()); }
            set { _fromDatabase = value; }
        }

        public ChannelSourceFromFile FromFile
        {
            get { return _fromFile ?? (_fromFile = new ChannelSourceFromFile()); }
            set { _fromFile = value; }
        }

        public ChannelSourceFromHTTPS FromHTTPS
        {
            get { return _fromHTTPS ?? (_fromHTTPS = new ChannelSourceFromHTTPS()); }
            set { _fromHTTPS = value; }
        }

        public ChannelSourceFromPlugin FromPlugin
        {
            get { return _fromPlugin ?? (_fromPlugin = new ChannelSourceFromPlugin()); }
            set { _fromPlugin = value; }
        }

        public ChannelSourceFromTranslator FromTranslator
        {
            get { return _fromTranslator ?? (_fromTranslator = new ChannelSourceFromTranslator()); }
            set { _fromTranslator = value; }
        }

        #endregion
    }
}
