/*
 * Builds and stores an Iguana parser configuration made of app settings, date/time formats,
 * composites, segments, messages and tables, and converts it to and from XML.
 * GetFromSpecificationDefinition fills a new instance from a specification definition. It assigns
 * segment ids first, so the messages built afterwards can refer to them through a shared
 * name-to-id map. ReadXml and WriteXml carry the same lists through a config element, handing each
 * child element to its own XmlSerializer. Every list property creates its list on first read, so
 * callers can add to it without a null check.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation {
    using Almevan.Connectors.HL7;
    using Almevan.Shared.Util;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// A class to represent a Iguana config element (the parser configuration of a VMD file)
    /// </summary>
    [XmlRoot(ElementName = "config")]
    public class Config : IXmlSerializable {

        #region private fields

        /// <summary>
        /// Each backing list stays null until its property is first read. Assigning null through a
        /// setter is allowed, and the next read replaces it with a new empty list.
        /// </summary>
        private List<ConfigAppSettingsConfig> _appSettings;

        private List<ConfigDateTime> _dateTimes;

        private List<ConfigComposite> _composites;

        private List<ConfigSegment> _segments;

        private List<ConfigMessage> _messages;

        private List<ConfigTable> _tables;

        #endregion private fields

        #region properties

        /// <summary>
        /// Name of this element
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Application settings (app_settings/config elements)
        /// </summary>
        public List<ConfigAppSettingsConfig> AppSettings {
            get { return _appSettings ?? (_appSettings = new List<ConfigAppSettingsConfig>()); }
            set { _appSettings = value; }
        }

        /// <summary>
        /// Date/time formats referenced by the composites
        /// </summary>
        public List<ConfigDateTime> DateTimes {
            get { return _dateTimes ?? (_dateTimes = new List<ConfigDateTime>()); }
            set { _dateTimes = value; }
        }

        /// <summary>
        /// Composites (field data types) of this config
        /// </summary>
        public List<ConfigComposite> Composites {
            get { return _composites ?? (_composites = new List<ConfigComposite>()); }
            set { _composites = value; }
        }

        /// <summary>
        /// Segments of this config
        /// </summary>
        public List<ConfigSegment> Segments {
            get { return _segments ?? (_segments = new List<ConfigSegment>()); }
            set { _segments = value; }
        }

        /// <summary>
        /// Messages of this config
        /// </summary>
        public List<ConfigMessage> Messages {
            get { return _messages ?? (_messages = new List<ConfigMessage>()); }
            set { _messages = value; }
        }

        /// <summary>
        /// Tables of this config
        /// </summary>
        public List<ConfigTable> Tables {
            get { return _tables ?? (_tables = new List<ConfigTable>()); }
            set { _tables = value; }
        }

        #endregion properties

        #region public static methods

        /// <summary>
        /// Returns a config element from the specific definition
        /// </summary>
        /// <param name="specificationDefinition">specification definition to derive the config element from</param>
        /// <param name="simpleSpecificationFilter">Filters to apply to the messages</param>
        /// <returns>An Iguana config element</returns>
        public static Config GetFromSpecificationDefinition(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter) {
            var retVal = new Config();
            retVal.Name = "default";
            // Every generated config starts with one app settings entry and three date/time
            // formats (Date, Time and DateTime), each with a single mask. These are added even
            // when the definition is null.
            retVal.AppSettings.Add(ConfigAppSettingsConfig.Get());
            retVal.DateTimes.Add(GetDateTime("Date", "yyyyMMdd"));
            retVal.DateTimes.Add(GetDateTime("Time", "HHmmss"));
            retVal.DateTimes.Add(GetDateTime("DateTime", "yyyyMMddHHmmss"));

            // Maps each accepted segment name to its id. The segment loop fills it and every
            // message reads it, including the catch-all, so segments must be processed before
            // messages.
            var segmentIds = new Dictionary<string, int>();

            if (specificationDefinition != null) {
                if (specificationDefinition.Fields != null) {
                    foreach (KeyValuePair<string, BaseFieldDefinition> keyValuePair in specificationDefinition.Fields) {
                        retVal.Composites.Add(ConfigComposite.GetFromFieldDefinition(keyValuePair.Value));
                    }
                }

                if (specificationDefinition.Segments != null) {
                    foreach (KeyValuePair<string, BaseSegmentDefinition> keyValuePair in specificationDefinition.Segments) {
                        // The index passed is the number of segments accepted so far, so a segment
                        // skipped below does not use up an index. With segments A, A, B: the first
                        // A is passed 0, the second A is passed 1 and dropped, and B is passed 1
                        // as well.
                        ConfigSegment segment = ConfigSegment.GetFromSegmentDefinition(keyValuePair.Value, segmentIds.Count);
                        // Segments with an empty name are dropped, and for a repeated name only
                        // the first is kept, so names in segmentIds stay unique.
                        if (!string.IsNullOrEmpty(segment.Name) && !segmentIds.ContainsKey(segment.Name)) {
                            segmentIds.Add(segment.Name, segment.Id);
                            retVal.Segments.Add(segment);
                        }
                    }
                }

                if (specificationDefinition.Messages != null) {
                    foreach (KeyValuePair<string, BaseMessageDefinition> keyValuePair in specificationDefinition.Messages) {
                        // A null filter keeps every message. Otherwise the filter is asked about
                        // the message's dictionary key, not about anything inside the definition.
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedMessageFilter(keyValuePair.Key)) {
                            retVal.Messages.Add(ConfigMessage.GetFromMessageDefinition(keyValuePair.Value, segmentIds));
                        }
                    }
                }
            }

            // The catch-all message is always appended last, even when the definition is null or
            // no message passed the filter, so the config holds at least one message.
            retVal.Messages.Add(ConfigMessage.GetCatchAll(segmentIds));

            return retVal;
        }

        #endregion public static methods

        #region public methods

        /// <summary>
        /// For custom serialization (inverse of ReadXml)
        /// </summary>
        /// <returns>Xml schema of the object</returns>
        public XmlSchema GetSchema() {
            return null;
        }

        /// <summary>
        /// For custom serialization (inverse of ReadXml)
        /// </summary>
        /// <param name="reader">Xml reader to read from</param>
        public void ReadXml(XmlReader reader) {
            //Attributes are automatically read in
            Name = reader["name"];

            //Elements need to be read manually
            //Read to the same depth as the "config" element
            if (!reader.IsEmptyElement) {

                // Moves from the config start tag onto its first child. An empty config element
                // has no children, so only the name is read.
                reader.Read();
                //Get all ELEMENTS until the closing element is hit
                while (reader.MoveToContent() == XmlNodeType.Element) {

                    //Switch on the local name of the element and handle acordingly
                    switch (reader.LocalName) {
                        // An app_settings element is a wrapper whose config children are the
                        // entries. An empty wrapper is consumed with one Read and adds nothing.
                        case "app_settings":
                            if (reader.IsEmptyElement) {
                                reader.Read();
                                break;
                            }

                            // Steps inside the wrapper. Children other than config are skipped
                            // with their whole subtree, and the inner loop stops at the wrapper's
                            // end tag.
                            reader.Read();
                            while (reader.MoveToContent() == XmlNodeType.Element) {
                                if (reader.LocalName == "config") {
                                    AppSettings.Add(new XmlSerializer(typeof(ConfigAppSettingsConfig)).Deserialize(reader) as ConfigAppSettingsConfig);
                                    reader.Read();
                                }
                                else {
                                    reader.Skip();
                                }
                            }
                            // Consumes the wrapper's end tag so the outer loop continues with the
                            // next sibling of app_settings.
                            reader.Read();
                            break;
                        case "date_time":
                            // The date_time, composite, segment, message and table elements sit
                            // directly under config and may come in any order and number. Each is
                            // appended in document order, using a new serializer per element.
                            DateTimes.Add(new XmlSerializer(typeof(ConfigDateTime)).Deserialize(reader) as ConfigDateTime);
                            reader.Read();
                            break;
                        case "composite":
                            Composites.Add(new XmlSerializer(typeof(ConfigComposite)).Deserialize(reader) as ConfigComposite);
                            reader.Read();
                            break;
                        case "segment":
                            Segments.Add(new XmlSerializer(typeof(ConfigSegment)).Deserialize(reader) as ConfigSegment);
                            reader.Read();
                            break;
                        case "message":
                            Messages.Add(new XmlSerializer(typeof(ConfigMessage)).Deserialize(reader) as ConfigMessage);
                            reader.Read();
                            break;
                        case "table":
                            Tables.Add(new XmlSerializer(typeof(ConfigTable)).Deserialize(reader) as ConfigTable);
                            reader.Read();
                            break;
                        default:
                            // Unknown elements are skipped together with their content, so extra
                            // elements do not stop the read.
                            reader.Skip();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// For custom serialization (inverse of WriteXml)
        /// </summary>
        /// <param name="writer">Xml writer to write to</param>
        public void WriteXml(XmlWriter writer) {
            //Attributes are automatically written out
            writer.WriteAttributeString("name", Name);

            //Elements need to be manually wrote out
            writer.WriteStartElement("app_settings");
            // app_settings is always written as a wrapper element, empty when there are no
            // settings, which is the shape ReadXml expects for that list.
            var appSettingsSerializer = new XmlSerializer(typeof(ConfigAppSettingsConfig));
            foreach (var appSettings in AppSettings) {
                // Each list builds one serializer and reuses it for all its items, passing
                // XmlUtil.EmptySerializerNamespace as the namespace set for every item.
                appSettingsSerializer.Serialize(writer, appSettings, XmlUtil.EmptySerializerNamespace);
            }
            writer.WriteEndElement();

            // The remaining lists are written as direct children of config in a fixed order:
            // date/time formats, composites, segments, messages, tables. ReadXml accepts them in
            // any order, so this order only shapes the output.
            var dateTimeSerializer = new XmlSerializer(typeof(ConfigDateTime));
            foreach (var dateTime in DateTimes) {
                dateTimeSerializer.Serialize(writer, dateTime, XmlUtil.EmptySerializerNamespace);
            }

            var compositeSerializer = new XmlSerializer(typeof(ConfigComposite));
            foreach (var composite in Composites) {
                compositeSerializer.Serialize(writer, composite, XmlUtil.EmptySerializerNamespace);
            }

            var segmentSerializer = new XmlSerializer(typeof(ConfigSegment));
            foreach (var segment in Segments) {
                segmentSerializer.Serialize(writer, segment, XmlUtil.EmptySerializerNamespace);
            }

            var messageSerializer = new XmlSerializer(typeof(ConfigMessage));
            foreach (var message in Messages) {
                messageSerializer.Serialize(writer, message, XmlUtil.EmptySerializerNamespace);
            }

            var tableSerializer = new XmlSerializer(typeof(ConfigTable));
            foreach (var table in Tables) {
                tableSerializer.Serialize(writer, table, XmlUtil.EmptySerializerNamespace);
            }
        }

        #endregion public methods

        #region private static methods

        /// <summary>
        /// Returns a date/time element with one mask
        /// </summary>
        private static ConfigDateTime GetDateTime(string name, string mask) {
            var retVal = new ConfigDateTime();
            retVal.Name = name;
            // Name and description both take the given name, and the single mask becomes the only
            // entry in Masks.
            retVal.Description = name;
            retVal.Masks.Add(mask);
            return retVal;
        }

        #endregion private static methods
    }
}
