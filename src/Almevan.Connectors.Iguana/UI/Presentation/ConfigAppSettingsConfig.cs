/*
 * Holds the parser and escape settings of one config element and converts them to and from XML by
 * hand through IXmlSerializable. Get builds an instance filled with fixed defaults, including four
 * separator entries from GetSeparatorInfos. ReadXml fills an instance element by element, and
 * WriteXml emits the same element names. Scalar settings are written as plain or CDATA text. The
 * nested separator and connection records go through XmlSerializer, under the element names given
 * by their XmlRoot attributes. A setting missing from the XML keeps whatever the instance already
 * held, so a parsed config only matches Get where elements are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Almevan.Shared.Util;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using Almevan.Connectors.Iguana.UI.Presentation.Util;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// The root name config applies when XmlSerializer handles this type directly. Because the
    /// class implements IXmlSerializable, its own ReadXml and WriteXml decide the name attribute
    /// and the child element layout.
    /// </summary>
    [XmlRoot(ElementName = "config")]
    public class ConfigAppSettingsConfig : IXmlSerializable
    {
        #region Private Variables

        /// <summary>
        /// Backing list for SeparatorInfos. It stays null until the getter creates it, so a new
        /// instance starts with no separator entries.
        /// </summary>
        private List<ConfigAppSettingsConfigSeparatorInfo> _separatorInfos;

        #endregion

        #region Public Properties
        /// <summary>
        /// Carried as the name attribute of the config element, not as a child element like the
        /// other settings.
        /// </summary>
        public String Name { get; set; }
        /// <summary>
        /// Integer settings are written as decimal text with ToString and parsed back with
        /// FormatUtil.TryParseInt. Get supplies them as numeric codes, as the ASCII note on
        /// XmlDelimiter shows.
        /// </summary>
        public int EomChar { get; set; }
        public int OctalEscapeChar { get; set; }
        public int EscapeDefault { get; set; }
        public int EscapeEscapeChar { get; set; }
        public int EscapePosition { get; set; }
        /// <summary>
        /// StubFileDir and the four equation strings are written inside CDATA sections, so their
        /// text can hold characters such as &lt; or &amp; without entity escaping.
        /// </summary>
        public String StubFileDir { get; set; }
        public String StubFileLanguage { get; set; }
        public String StubFilePrefix { get; set; }
        /// <summary>
        /// Boolean settings are written with WriterUtil.GetString and read with
        /// FormatUtil.TryParseBool, so those two helpers must agree on the text form for a value to
        /// survive a round trip.
        /// </summary>
        public bool OutputTrailingSeparators { get; set; }
        public bool ParseSeparatorChars { get; set; }
        public int LowestUnescapedChar { get; set; }
        public int HighestUnescapedChar { get; set; }
        public String PresetConfig { get; set; }
        public String MainEquation { get; set; }
        public String PostprocessEquation { get; set; }
        public String MainOutEquation { get; set; }
        public String PostprocessOutEquation { get; set; }
        public bool OutputSegmentLineFeed { get; set; }
        public int XmlDelimiter { get; set; }
        public String XmlTranslationType { get; set; }
        public bool UseSegmentChecker3 { get; set; }
        public bool XmlSchemaSingleFile { get; set; }
        public int HeaderFieldsToSkip { get; set; }
        public bool DisableUntypedTreeInException { get; set; }
        public int MaximumRepeatMappingLimit { get; set; }
        public bool DatabaseEquationOn { get; set; }
        public bool DisablePythonNone { get; set; }
        public String HeaderSegment { get; set; }
        public bool LastMessageMatchesAll { get; set; }
        public String ParserVersion { get; set; }
        public bool EscapeDataForXmlToHl7 { get; set; }
        public bool ValidateDataForXmlToHl7 { get; set; }

        /// <summary>
        /// Never returns null: the getter creates an empty list on first access, and again after
        /// the setter was given null. ReadXml appends to this list, so deserializing into an
        /// instance that already has entries, such as one from Get, keeps the old four entries and
        /// adds the parsed ones after them.
        /// </summary>
        public List<ConfigAppSettingsConfigSeparatorInfo> SeparatorInfos
        {
            get
            {
                if (_separatorInfos == null)
                {
                    _separatorInfos = new List<ConfigAppSettingsConfigSeparatorInfo>();
                }
                return _separatorInfos;
            }
            set
            {
                _separatorInfos = value;
            }
        }

        /// <summary>
        /// Optional. WriteXml emits a connection_info element only when this is non-null. ReadXml
        /// sets it from the nested deserializer, and when several connection_info elements appear,
        /// the last one wins.
        /// </summary>
        public ConfigAppSettingsConfigConnectionInfo ConnectionInfo { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a config pre-populated with the standard default values
        /// </summary>
        /// <returns>ConfigAppSettingsConfig</returns>
        public static ConfigAppSettingsConfig Get()
        {
            // Each call builds a new instance and a new separator list, so a caller can change the
            // result without affecting later calls. Properties not listed here, such as
            // ConnectionInfo, keep their type defaults.
            return new ConfigAppSettingsConfig()
            {
                Name = "default",
                EomChar = 0,
                OctalEscapeChar = 48,
                EscapeDefault = 92,
                EscapeEscapeChar = 69,
                EscapePosition = 6,
                StubFileDir = "c:\\temp",
                StubFileLanguage = String.Empty,
                StubFilePrefix = "HL7",
                OutputTrailingSeparators = true,
                ParseSeparatorChars = true,
                LowestUnescapedChar = 32,
                HighestUnescapedChar = 255,
                PresetConfig = "HL7",
                MainEquation = String.Empty,
                PostprocessEquation = String.Empty,
                MainOutEquation = String.Empty,
                PostprocessOutEquation = String.Empty,
                OutputSegmentLineFeed = false,
                XmlDelimiter = 46, // ASCII 46 = .
                XmlTranslationType = "STANDARD VER 2",
                UseSegmentChecker3 = false,
                XmlSchemaSingleFile = true,
                HeaderFieldsToSkip = 3,
                DisableUntypedTreeInException = false,
                MaximumRepeatMappingLimit = 2,
                DatabaseEquationOn = false,
                DisablePythonNone = true,
                HeaderSegment = "MSH",
                LastMessageMatchesAll = true,
                ParserVersion = "2",
                SeparatorInfos = ConfigAppSettingsConfig.GetSeparatorInfos(),
                EscapeDataForXmlToHl7 = true,
                ValidateDataForXmlToHl7 = true
            };
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Populates the list of separator infos with the default separator infos
        /// </summary>
        /// <returns></returns>
        private static List<ConfigAppSettingsConfigSeparatorInfo> GetSeparatorInfos()
        {
            // Entries are added in a fixed order: segment, field, component, sub component.
            // WriteXml writes in list order and ReadXml appends in document order, so this order
            // survives a round trip.
            List<ConfigAppSettingsConfigSeparatorInfo> retval = new List<ConfigAppSettingsConfigSeparatorInfo>();
            
            // SEGMENT
            ConfigAppSettingsConfigSeparatorInfo info = new ConfigAppSettingsConfigSeparatorInfo();
            info.SepCharDefault = 13; // ASCII 13 = CR
            info.RepeatCharDefault = 0;
            info.SepCharEscape = 0;
            info.RepeatCharEscape = 0;
            info.SepCharPosition = -1;
            info.RepeatCharPosition = -1;
            retval.Add(info);
            
            // FIELD 
            info = new ConfigAppSettingsConfigSeparatorInfo();
            info.SepCharDefault = 124; // ASCII 124 = |
            info.RepeatCharDefault = 126; // ASCII 126 = ~
            info.SepCharEscape = 70; // ASCII 70 = F
            info.RepeatCharEscape = 82; // ASCII 82 = R
            info.SepCharPosition = 3; // MSH-1
            info.RepeatCharPosition = 5; // MSH-2-2
            retval.Add(info);
            
            // COMPONENT 
            info = new ConfigAppSettingsConfigSeparatorInfo();
            info.SepCharDefault = 94; // ASCII 94 = ^
            info.RepeatCharDefault = 0;
            info.SepCharEscape = 83; // ASCII 83 = S
            info.RepeatCharEscape = 0;
            info.SepCharPosition = 4; // MSH-2-1
            info.RepeatCharPosition = -1;
            retval.Add(info);
            
            // SUB COMPONENT 
            info = new ConfigAppSettingsConfigSeparatorInfo();
            info.SepCharDefault = 38; // ASCII 38 = &
            info.RepeatCharDefault = 0;
            info.SepCharEscape = 84; // ASCII 84 = T
            info.RepeatCharEscape = 0;
            info.SepCharPosition = 7; // MSH-2-4
            info.RepeatCharPosition = -1;
            retval.Add(info);

            return retval;
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // XmlSerializer does not use GetSchema for IXmlSerializable types, and returning null
            // is the usual convention.
            return null;
        }

        /// <summary>
        /// Deserializes an ConfigAppSettingsConfig object from the provided reader.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            // The name attribute is read while the reader is still on the config start tag. After
            // reader.Read moves into the content, the attribute can no longer be read this way.
            Name = reader["name"];

            // A self-closing config element has no content, so only Name is set and every other
            // property keeps its current value.
            if (!reader.IsEmptyElement)
            {
                // skip root element
                reader.Read();
                // MoveToContent skips whitespace and comments, and the loop ends at the first
                // non-element node, normally the closing config tag. Each branch must consume its
                // whole element, through ReadElementString, Deserialize or Skip; otherwise the
                // loop would meet the same element again.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Matching uses LocalName with ordinal string equality. A namespace prefix is
                    // ignored, but a name with different casing falls through to Skip. Elements
                    // may appear in any order.
                    if (reader.LocalName == "eom_char")
                    {
                        EomChar = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "octal_escape_char")
                    {
                        OctalEscapeChar = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "escape_default")
                    {
                        EscapeDefault = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "escape_escape_char")
                    {
                        EscapeEscapeChar = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "escape_position")
                    {
                        EscapePosition = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "stub_file_dir")
                    {
                        // ReadElementString returns the text content including CDATA, so a value
                        // written inside CDATA comes back without the CDATA markers.
                        StubFileDir = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "stub_file_language")
                    {
                        StubFileLanguage = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "stub_file_prefix")
                    {
                        StubFilePrefix = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "output_trailing_separators")
                    {
                        OutputTrailingSeparators = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "parse_separator_chars")
                    {
                        ParseSeparatorChars = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "lowest_unescaped_char")
                    {
                        LowestUnescapedChar = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "highest_unescaped_char")
                    {
                        HighestUnescapedChar = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "preset_config")
                    {
                        PresetConfig = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "main_equation")
                    {
                        MainEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "postprocess_equation")
                    {
                        PostprocessEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "main_out_equation")
                    {
                        MainOutEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "postprocess_out_equation")
                    {
                        PostprocessOutEquation = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "output_segment_line_feed")
                    {
                        OutputSegmentLineFeed = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "xml_delimiter")
                    {
                        XmlDelimiter = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "xml_translation_type")
                    {
                        XmlTranslationType = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "use_segment_checker3")
                    {
                        UseSegmentChecker3 = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "xml_schema_single_file")
                    {
                        XmlSchemaSingleFile = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "header_fields_to_skip")
                    {
                        HeaderFieldsToSkip = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "disable_untyped_tree_in_exception")
                    {
                        DisableUntypedTreeInException = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "maximum_repeat_mapping_limit")
                    {
                        MaximumRepeatMappingLimit = FormatUtil.TryParseInt(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "database_equation_on")
                    {
                        DatabaseEquationOn = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "disable_python_none")
                    {
                        DisablePythonNone = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "header_segment")
                    {
                        HeaderSegment = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "last_message_matches_all")
                    {
                        LastMessageMatchesAll = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "parser_version")
                    {
                        ParserVersion = reader.ReadElementString();
                    }
                    else if (reader.LocalName == "separator_info")
                    {
                        // The nested serializer starts at the separator_info start tag and
                        // consumes the whole element, leaving the reader on the next node for
                        // MoveToContent. A new serializer is built for each entry.
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigAppSettingsConfigSeparatorInfo));
                        ConfigAppSettingsConfigSeparatorInfo item = serializer.Deserialize(reader) as ConfigAppSettingsConfigSeparatorInfo;
                        // A result that is not a ConfigAppSettingsConfigSeparatorInfo becomes null
                        // through the as cast and is left out of the list.
                        if (item != null)
                        {
                            SeparatorInfos.Add(item);
                        }
                    }
                    else if (reader.LocalName == "connection_info")
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigAppSettingsConfigConnectionInfo));
                        ConnectionInfo = serializer.Deserialize(reader) as ConfigAppSettingsConfigConnectionInfo;
                    }
                    else if (reader.LocalName == "escape_data_for_xml_to_hl7")
                    {
                        EscapeDataForXmlToHl7 = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else if (reader.LocalName == "validate_data_for_xml_to_hl7")
                    {
                        ValidateDataForXmlToHl7 = FormatUtil.TryParseBool(reader.ReadElementString());
                    }
                    else
                    {
                        // An unrecognized element is skipped together with its whole subtree, so
                        // extra elements in the file do not stop parsing.
                        reader.Skip();
                    }
                }
            }
        }

        /// <summary>
        /// Serializes an ConfigAppSettingsConfig object into XML.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // The attribute must come before any child element, because XmlWriter accepts
            // attributes only while the start tag is still open.
            writer.WriteAttributeString("name", this.Name);
            writer.WriteElementString("eom_char", this.EomChar.ToString());
            writer.WriteElementString("octal_escape_char", this.OctalEscapeChar.ToString());
            writer.WriteElementString("escape_default", this.EscapeDefault.ToString());
            writer.WriteElementString("escape_escape_char", this.EscapeEscapeChar.ToString());
            writer.WriteElementString("escape_position", this.EscapePosition.ToString());
            writer.WriteStartElement("stub_file_dir");
            writer.WriteCData(this.StubFileDir);
            writer.WriteEndElement();
            writer.WriteElementString("stub_file_language", this.StubFileLanguage);
            writer.WriteElementString("stub_file_prefix", this.StubFilePrefix);
            writer.WriteElementString("output_trailing_separators", WriterUtil.GetString(this.OutputTrailingSeparators));
            writer.WriteElementString("parse_separator_chars", WriterUtil.GetString(this.ParseSeparatorChars));
            writer.WriteElementString("lowest_unescaped_char", this.LowestUnescapedChar.ToString());
            writer.WriteElementString("highest_unescaped_char", this.HighestUnescapedChar.ToString());
            writer.WriteElementString("preset_config", this.PresetConfig);
            writer.WriteStartElement("main_equation");
            writer.WriteCData(this.MainEquation);
            writer.WriteEndElement();
            writer.WriteStartElement("postprocess_equation");
            writer.WriteCData(this.PostprocessEquation);
            writer.WriteEndElement();
            writer.WriteStartElement("main_out_equation");
            writer.WriteCData(this.MainOutEquation);
            writer.WriteEndElement();
            writer.WriteStartElement("postprocess_out_equation");
            writer.WriteCData(this.PostprocessOutEquation);
            writer.WriteEndElement();
            writer.WriteElementString("output_segment_line_feed", WriterUtil.GetString(this.OutputSegmentLineFeed));
            writer.WriteElementString("xml_delimiter", this.XmlDelimiter.ToString());
            writer.WriteElementString("xml_translation_type", this.XmlTranslationType);
            writer.WriteElementString("use_segment_checker3", WriterUtil.GetString(this.UseSegmentChecker3));
            writer.WriteElementString("xml_schema_single_file", WriterUtil.GetString(this.XmlSchemaSingleFile));
            writer.WriteElementString("header_fields_to_skip", this.HeaderFieldsToSkip.ToString());
            writer.WriteElementString("disable_untyped_tree_in_exception", WriterUtil.GetString(this.DisableUntypedTreeInException));
            writer.WriteElementString("maximum_repeat_mapping_limit", this.MaximumRepeatMappingLimit.ToString());
            writer.WriteElementString("database_equation_on", WriterUtil.GetString(this.DatabaseEquationOn));
            writer.WriteElementString("disable_python_none", WriterUtil.GetString(this.DisablePythonNone));
            writer.WriteElementString("header_segment", this.HeaderSegment);
            writer.WriteElementString("last_message_matches_all", WriterUtil.GetString(this.LastMessageMatchesAll));
            writer.WriteElementString("parser_version", this.ParserVersion);
            // Each entry becomes one separator_info element in list order, and an empty list
            // writes none.
            if (this.SeparatorInfos != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigAppSettingsConfigSeparatorInfo));
                foreach (ConfigAppSettingsConfigSeparatorInfo item in this.SeparatorInfos)
                {
                    serializer.Serialize(writer, item, XmlUtil.EmptySerializerNamespace);
                }
            }
            // connection_info is omitted when ConnectionInfo is null, so reading that output back
            // into a new instance leaves ConnectionInfo null.
            if (this.ConnectionInfo != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigAppSettingsConfigConnectionInfo));
                serializer.Serialize(writer, this.ConnectionInfo, XmlUtil.EmptySerializerNamespace);
            }
            // These two flags come after the nested elements. ReadXml matches by name, so their
            // position does not affect reading.
            writer.WriteElementString("escape_data_for_xml_to_hl7", WriterUtil.GetString(this.EscapeDataForXmlToHl7));
            writer.WriteElementString("validate_data_for_xml_to_hl7", WriterUtil.GetString(this.ValidateDataForXmlToHl7));
        }

        #endregion
    }

    /// <summary>
    /// Handled by the plain XmlSerializer: each property maps to the child element named in its
    /// XmlElement attribute. The config's ReadXml and WriteXml create the serializer for this type.
    /// </summary>
    [XmlRoot(ElementName = "connection_info")]
    public class ConfigAppSettingsConfigConnectionInfo
    {
        [XmlElement(ElementName = "label")]
        public String Label { get; set; }
        [XmlElement(ElementName = "api")]
        public String Api { get; set; }
        [XmlElement(ElementName = "db_name")]
        public String DbName { get; set; }
        [XmlElement(ElementName = "username")]
        public String Username { get; set; }
        [XmlElement(ElementName = "password")]
        public String Password { get; set; }
    }

    /// <summary>
    /// Describes one separator level. GetSeparatorInfos fills four of these with character codes
    /// and positions, and XmlSerializer writes every property as an integer element with the names
    /// given below.
    /// </summary>
    [XmlRoot(ElementName = "separator_info")]
    public class ConfigAppSettingsConfigSeparatorInfo
    {
        [XmlElement(ElementName = "sep_char_default")]
        public int SepCharDefault { get; set; }
        [XmlElement(ElementName = "repeat_char_default")]
        public int RepeatCharDefault { get; set; }
        [XmlElement(ElementName = "sep_char_escape")]
        public int SepCharEscape { get; set; }
        [XmlElement(ElementName = "repeat_char_escape")]
        public int RepeatCharEscape { get; set; }
        [XmlElement(ElementName = "sep_char_position")]
        public int SepCharPosition { get; set; }
        [XmlElement(ElementName = "repeat_char_position")]
        public int RepeatCharPosition { get; set; }
    }
}
