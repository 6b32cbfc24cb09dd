/*
 * Represents one node of an Iguana message grammar tree: either a segment that points at a segment
 * id through SegmentRef, or a group whose children sit in MessageGrammars. GetFromPairs builds the
 * tree from HL7 segment and group links, numbering nodes depth-first through a shared counter, and
 * GetPairs walks the tree back into links. Repeat limits are stored as IsRepeating plus MaxRepeats
 * here and as Min/Max strings on the HL7 side. ReadXml and WriteXml recurse through nested
 * message_grammar elements via XmlSerializer, so a whole subtree is read or written from its root.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml;

using Almevan.Shared.Util;
using Almevan.Connectors.Iguana.UI.Presentation.Util;
using Almevan.Connectors.HL7;


namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Model object that represents the message grammar segment of the XML message file used by Iguana
    /// </summary>
    [XmlRoot(ElementName = "message_grammar")]
    public class ConfigMessageGrammar : IXmlSerializable
    {
        /// <summary>
        /// Child nodes, used when Type is group. The getter creates the list on first use, so
        /// GetPairs and WriteXml can iterate it without a null check.
        /// </summary>
        private List<ConfigMessageGrammar> _messageGrammars;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigMessageGrammar()
        {
            // -1 marks a node with no segment reference. WriteXml omits segment_ref for negative
            // values, and ReadXml keeps -1 when that element is absent.
            this.SegmentRef = -1;
        }

        /// <summary>
        /// Gets or sets the ID of the segment
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the message grammar segment
        /// </summary>
        public string Name { get; set; }

         /// <summary>
        /// Gets or sets the Optional Indicator flag
        /// </summary>
        public bool IsOptional { get; set; }

         /// <summary>
        /// Gets or sets the Repeat Indicator flag
        /// </summary>
        public bool IsRepeating { get; set; }

        /// <summary>
        /// Gets or sets the Ignore Segment Order flag
        /// </summary>
        public bool IgnoreSegmentOrder { get; set; }

         /// <summary>
        /// Gets or sets the Maximum Repeats
        /// </summary>
        public int MaxRepeats { get; set; }

        /// <summary>
        /// Gets or sets the type of the message grammar segment
        /// </summary>
        public MessageGrammarType Type { get; set; }

        /// <summary>
        /// Gets or sets the reference of the segment
        /// </summary>
        public int SegmentRef { get; set; }

        /// <summary>
        /// Gets or sets the Message Grammars of a message grammar
        /// This is used if the Type is "group"
        /// </summary>
        public List<ConfigMessageGrammar> MessageGrammars
        {
            get
            {
                if (_messageGrammars == null)
                {
                    _messageGrammars = new List<ConfigMessageGrammar>();
                }

                return _messageGrammars;
            }
            set
            {
                _messageGrammars = value;
            }
        }

        /// <summary>
        /// Gets segment group reference / segment reference pairs
        /// </summary>
        /// <returns>Segment group reference / segment reference pairs</returns>
        public List<BaseSegmentGroupOrSegmentLink> GetPairs()
        {
            // Recurses depth-first, producing one link per child in list order. A nested group
            // whose own children yield no links is dropped rather than emitted empty.
            List<BaseSegmentGroupOrSegmentLink> pairs = new List<BaseSegmentGroupOrSegmentLink>();

            foreach (ConfigMessageGrammar messageGrammar in MessageGrammars)
            {
                if (messageGrammar.Type == MessageGrammarType.segment)
                {
                    BaseSegmentLink segmentReference = new BaseSegmentLink();

                    segmentReference.Name = messageGrammar.Name;
                    // Max is "1" when the node does not repeat. When it repeats, MaxRepeats 0 or
                    // -1 means unbounded and becomes "*", and any other value is used as is, so 5
                    // gives "5".
                    segmentReference.Max = messageGrammar.IsRepeating ? (messageGrammar.MaxRepeats == -1 || messageGrammar.MaxRepeats == 0) ? "*" : messageGrammar.MaxRepeats.ToString() : "1";
                    segmentReference.Usage = messageGrammar.IsOptional ? BaseUsageType.O : BaseUsageType.R;
                    // Min follows usage alone: a required node gives "1", an optional one "0".
                    segmentReference.Min = segmentReference.Usage == BaseUsageType.R ? "1" : "0";

                    pairs.Add(new BaseSegmentGroupOrSegmentLink { SegmentReference = segmentReference });
                }
                else if (messageGrammar.Type == MessageGrammarType.group)
                {
                    BaseSegmentGroupLink segmentGroupReference = new BaseSegmentGroupLink();

                    segmentGroupReference.Name = messageGrammar.Name;
                    segmentGroupReference.Max = messageGrammar.IsRepeating ? (messageGrammar.MaxRepeats == -1 || messageGrammar.MaxRepeats == 0) ? "*" : messageGrammar.MaxRepeats.ToString() : "1";
                    segmentGroupReference.Usage = messageGrammar.IsOptional ? BaseUsageType.O : BaseUsageType.R;
                    segmentGroupReference.Min = segmentGroupReference.Usage == BaseUsageType.R ? "1" : "0";

                    List<BaseSegmentGroupOrSegmentLink> childPairs = messageGrammar.GetPairs();
                    // Because empty groups are left out, a group holding only empty groups
                    // disappears as well.
                    if (childPairs.Count > 0)
                    {
                        segmentGroupReference.SegmentGroupOrSegmentReferences = childPairs;
                        pairs.Add(new BaseSegmentGroupOrSegmentLink { SegmentGroupReference = segmentGroupReference });
                    }
                }
            }

            return pairs;
        }

        /// <summary>
        /// Gets a message grammar model from segment group reference / segment reference pairs
        /// </summary>
        /// <param name="pairs">message grammars that have not yet been mapped to a model</param>
        /// <param name="segmentIds">segment (name, id) relation</param>
        /// <param name="messageGrammarId">message grammar ID counter</param>
        /// <returns>ConfigMessageGrammar models with groups and segments</returns>
        public static List<ConfigMessageGrammar> GetFromPairs(List<BaseSegmentGroupOrSegmentLink> pairs, 
            Dictionary<string, int> segmentIds, ref int messageGrammarId)
        {
            // Builds one node per pair in order, recursing into groups. For pairs [MSH, group
            // "PATIENT VISIT" {PID, PV1}] with the counter at 1, MSH gets Id 1, the group gets Id
            // 2 and the name "PATIENT_VISIT", PID gets 3 and PV1 gets 4, and the counter is left
            // at 5 for the caller. A null pairs list gives an empty result.
            List<ConfigMessageGrammar> messageGrammars = new List<ConfigMessageGrammar>();

            if (pairs != null)
            {
                foreach (BaseSegmentGroupOrSegmentLink pair in pairs)
                {
                    // A pair with a segment reference is treated as a segment even if it also
                    // carries a group reference; a pair with neither adds nothing.
                    if (pair.SegmentReference != null)
                    {
                        ConfigMessageGrammar messageGrammar = new ConfigMessageGrammar();

                        messageGrammar.Id = messageGrammarId++;                        
                        messageGrammar.Name = pair.SegmentReference.Name;
                        // Any usage other than R, not only O, makes the node optional.
                        messageGrammar.IsOptional = (pair.SegmentReference.Usage != BaseUsageType.R);
                        messageGrammar.IsRepeating = (pair.SegmentReference.Max != "1");
                        // "*" and "1" both store 0. "*" with IsRepeating true means unbounded, and
                        // "1" with IsRepeating false means a single occurrence. Other text is
                        // parsed, so "3" gives 3. GetPairs reverses this mapping.
                        messageGrammar.MaxRepeats = (pair.SegmentReference.Max == "*" || pair.SegmentReference.Max == "1") ? 0 : FormatUtil.TryParseInt(pair.SegmentReference.Max);
                        messageGrammar.Type = MessageGrammarType.segment;
                        // A name missing from segmentIds leaves -1, so WriteXml writes no
                        // segment_ref for that node.
                        messageGrammar.SegmentRef = segmentIds.ContainsKey(pair.SegmentReference.Name) ? segmentIds[pair.SegmentReference.Name] : -1;

                        messageGrammars.Add(messageGrammar);
                    }
                    else if (pair.SegmentGroupReference != null)
                    {
                        ConfigMessageGrammar messageGrammar = new ConfigMessageGrammar();

                        messageGrammar.Id = messageGrammarId++;
                        // Spaces in group names become underscores, and a null or empty name
                        // becomes "GROUP".
                        messageGrammar.Name = !string.IsNullOrEmpty(pair.SegmentGroupReference.Name) ? pair.SegmentGroupReference.Name.Replace(" ", "_") : "GROUP";
                        messageGrammar.IsOptional = (pair.SegmentGroupReference.Usage != BaseUsageType.R);
                        messageGrammar.IsRepeating = (pair.SegmentGroupReference.Max != "1");
                        messageGrammar.MaxRepeats = (pair.SegmentGroupReference.Max == "*" || pair.SegmentGroupReference.Max == "1") ? 0 : FormatUtil.TryParseInt(pair.SegmentGroupReference.Max);
                        messageGrammar.Type = MessageGrammarType.group;

                        if (pair.SegmentGroupReference.SegmentGroupOrSegmentReferences != null)
                        {
                            // The counter is passed by ref, so child ids continue after the
                            // group's own id.
                            messageGrammar.MessageGrammars = ConfigMessageGrammar.GetFromPairs(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences,
                                segmentIds, ref messageGrammarId);
                        }

                        messageGrammars.Add(messageGrammar);
                    }
                }
            }

            return messageGrammars;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the id attribute first, then child elements in any order until this element's
        /// closing tag, which is left for the caller. Unknown elements are skipped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            this.Id = FormatUtil.TryParseInt(reader["id"]);

            if (!reader.IsEmptyElement)
            {
                // Read the virtual root
                reader.Read();

                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    if (reader.LocalName == "name")
                    {
                        this.Name = reader.ReadElementString();
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "is_optional")
                    {
                        this.IsOptional = FormatUtil.TryParseBool(reader.ReadElementString());
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "is_repeating")
                    {
                        this.IsRepeating = FormatUtil.TryParseBool(reader.ReadElementString());
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "ignore_segment_order")
                    {
                        this.IgnoreSegmentOrder = FormatUtil.TryParseBool(reader.ReadElementString());
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "max_repeats")
                    {
                        this.MaxRepeats = FormatUtil.TryParseInt(reader.ReadElementString());
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "type")
                    {
                        // segment is passed as the fallback value for type text that does not
                        // match the enum.
                        this.Type = EnumUtil.TryParse<MessageGrammarType>(reader.ReadElementString(), MessageGrammarType.segment);
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "segment_ref")
                    {
                        // -1 is passed as the fallback value, matching the constructor's marker
                        // for a node with no segment reference.
                        this.SegmentRef = FormatUtil.TryParseInt(reader.ReadElementString(), -1);
                        reader.MoveToContent();
                    }
                    else if (reader.LocalName == "message_grammar")
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageGrammar));
                        // The nested element is read by this same ReadXml, which stops on its
                        // closing tag, so the Read below steps past it.
                        ConfigMessageGrammar messageGrammar = serializer.Deserialize(reader) as ConfigMessageGrammar;
                        if (messageGrammar != null)
                        {
                            this.MessageGrammars.Add(messageGrammar);
                        }
                        reader.Read();
                    }
                    else
                    {
                        reader.Skip();
                    }
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // id goes out as an attribute before any element. Child nodes are written after the
            // scalar fields, each through this same WriteXml, so the subtree is written
            // recursively in list order.
            writer.WriteAttributeString("id", this.Id.ToString());
            writer.WriteElementString("name", this.Name);
            writer.WriteElementString("is_optional", WriterUtil.GetString(this.IsOptional));
            writer.WriteElementString("is_repeating", WriterUtil.GetString(this.IsRepeating));
            writer.WriteElementString("ignore_segment_order", WriterUtil.GetString(this.IgnoreSegmentOrder));
            writer.WriteElementString("max_repeats", this.MaxRepeats.ToString());
            writer.WriteElementString("type", this.Type.ToString());
            // Groups and unresolved segments carry a negative SegmentRef and get no segment_ref
            // element; when read back, they keep the constructor's -1.
            if (this.SegmentRef >= 0)
            {
                writer.WriteElementString("segment_ref", this.SegmentRef.ToString());
            }

            XmlSerializer serializer = new XmlSerializer(typeof(ConfigMessageGrammar));
            
            foreach (ConfigMessageGrammar messageGrammar in this.MessageGrammars)
            {
                serializer.Serialize(writer, messageGrammar, XmlUtil.EmptySerializerNamespace);
            }    
        }

        #endregion
    }
}
