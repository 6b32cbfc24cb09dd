/*
 * Maps one step of a Mirth channel transformer or filter to and from its XML element through
 * IXmlSerializable, and offers typed views of the step's key/value Data. ReadXml fills
 * SequenceNumber, Name, Script, Type and Data from child elements in any order. WriteXml writes
 * the same children back, omitting Data when it is null. StepType reads and writes the textual
 * Type. The five wrapper getters share the one Data object and create it on first use when it is
 * missing.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Step
    /// </summary>
    public class Step : IXmlSerializable
    {
        /// <summary>
        /// XML element name "sequenceNumber"
        /// </summary>
        public const string XML_ELEMENT_SEQUENCE_NUMBER = "sequenceNumber";
        /// <summary>
        /// XML element name "name"
        /// </summary>
        public const string XML_ELEMENT_NAME = "name";
        /// <summary>
        /// XML element name "script"
        /// </summary>
        public const string XML_ELEMENT_SCRIPT = "script";
        /// <summary>
        /// XML element name "type"
        /// </summary>
        public const string XML_ELEMENT_TYPE = "type";
        /// <summary>
        /// XML element name "data"
        /// </summary>
        public const string XML_ELEMENT_DATA = "data";

        /// <summary>
        /// Wrappers cached by their getters: each is built once, on first access, over the Data
        /// object present at that time.
        /// </summary>
        private StepExternalScript _externalScript;
        private StepJavaScript _javaScript;
        private StepMapper _mapper;
        private StepMessageBuilder _messageBuilder;
        private StepXslt _xslt;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; every property keeps its default
        /// until ReadXml or the caller sets it.
        /// </summary>
        public Step()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sequenceNumber"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        public Step(int sequenceNumber, string name, string type)
        {
            // Script and Data stay null here; Data is created later by ReadXml or by the first
            // wrapper getter.
            SequenceNumber = sequenceNumber;
            Name = name;
            Type = type;
        }

        /// <summary>
        /// The order of the step in a list of steps.
        /// </summary>
        public int SequenceNumber { get; set; }

        /// <summary>
        /// Name of the step.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Script property; not in use.
        /// </summary>
        public string Script { get; set; }

        /// <summary>
        /// Type of the step e.g JavaScript, External, MessageBuilder or Mapper
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// The key, value pairs to store properties specific to the step
        /// </summary>
        public Data Data { get; set; }

        /// <summary>
        /// Typed view of the Type string, so changing either one changes the other.
        /// </summary>
        public StepType StepType
        {
            // Parses Type by the enum's descriptions, passing MessageBuilder as the default value.
            get { return EnumUtil.TryParse<StepType>(Type, Almevan.Connectors.Mirth3.StepType.MessageBuilder, ParseEnumType.Description); }
            set { Type = StepTypeUtil.GetValue(value); }
        }

        /// <summary>
        /// Getter for "externalScript"
        /// </summary>
        public StepExternalScript ExternalScript
        {
            get
            {
                if (_externalScript == null)
                {
                    // Creates an empty Data and stores it in the Data property when there is none,
                    // so the wrapper and a later WriteXml use the same object.
                    _externalScript = new StepExternalScript(Data ?? (Data = new Data()));
                }
                return _externalScript;
            }
        }

        /// <summary>
        /// Getter for "javaScript"
        /// </summary>
        public StepJavaScript JavaScript
        {
            get
            {
                if (_javaScript == null)
                {
                    _javaScript = new StepJavaScript(Data ?? (Data = new Data()));
                }
                return _javaScript;
            }
        }

        /// <summary>
        /// Getter for "mapper"
        /// </summary>
        public StepMapper Mapper
        {
            get
            {
                if (_mapper == null)
                {
                    _mapper = new StepMapper(Data ?? (Data = new Data()));
                }
                return _mapper;
            }
        }

        /// <summary>
        /// Getter for "messageBuilder"
        /// </summary>
        public StepMessageBuilder MessageBuilder
        {
            get
            {
                if (_messageBuilder == null)
                {
                    _messageBuilder = new StepMessageBuilder(Data ?? (Data = new Data()));
                }
                return _messageBuilder;
            }
        }

        /// <summary>
        /// Getter for "xslt"
        /// </summary>
        public StepXslt Xslt
        {
            get
            {
                if (_xslt == null)
                {
                    _xslt = new StepXslt(Data ?? (Data = new Data()));
                }
                return _xslt;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// A missing or self-closing element leaves the object untouched; otherwise each known
        /// child overwrites its property, so with a repeated child the last one wins.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            bool isEmpty = reader.IsEmptyElement;
            // Reading the start tag first means the loop below sees only the step's children.
            reader.ReadStartElement();

            if (isEmpty)
            {
                return;
            }

            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == XML_ELEMENT_SEQUENCE_NUMBER)
                {
                    SequenceNumber = FormatUtil.TryParseInt(reader.ReadElementString());

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_NAME)
                {
                    Name = reader.ReadElementString();

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_SCRIPT)
                {
                    Script = reader.ReadElementString();

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_TYPE)
                {
                    Type = reader.ReadElementString();

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_DATA)
                {
                    // Any earlier Data is replaced, not merged.
                    Data = new Data();
                    Data.ReadXml(reader);

                    continue;
                }

                // Unknown children are passed over whole, so the loop keeps going.
                reader.Skip();
            }

            // Consumes the step's closing tag, leaving the reader after the element as its caller
            // expects.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes only the children; the enclosing element is written by whoever serializes the
        /// step, and its name comes from that caller.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Order written here is sequenceNumber, name, script, type, data; ReadXml accepts them
            // in any order.
            writer.WriteElementString(XML_ELEMENT_SEQUENCE_NUMBER, SequenceNumber.ToString());
            writer.WriteElementString(XML_ELEMENT_NAME, Name);
            writer.WriteElementString(XML_ELEMENT_SCRIPT, Script);
            writer.WriteElementString(XML_ELEMENT_TYPE, Type);

            // Data is left out when null, so reading the result back leaves Data unset on a new
            // Step.
            if (Data != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DATA);
                Data.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
