/*
 * An XML-serializable step holding a sequence number, name, script, type string and a Data
 * element, mapped to lowercase element names. StepType parses the Type string with MessageBuilder
 * as the fallback and writes back through GetValue. Five typed wrappers are created lazily on
 * first access, each around the step's Data, which is also created on demand. Once created, Data
 * is shared by every wrapper made afterwards, and because the wrappers are XmlIgnore, only Data
 * itself is serialized.
 */
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public class Step
    {
        private StepExternalScript _externalScript;
        private StepJavaScript _javaScript;
        private StepMapper _mapper;
        private StepMessageBuilder _messageBuilder;
        private StepXslt _xslt;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public Step()
        { }

        public Step(int sequenceNumber, string name, string type)
        {
            SequenceNumber = sequenceNumber;
            Name = name;
            Type = type;
        }

        [XmlElement(ElementName = "sequenceNumber")]
        public int SequenceNumber { get; set; }

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "script")]
        public string Script { get; set; }

        [XmlElement(ElementName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Filled in by XmlSerializer. It stays null when the element is absent until a wrapper
        /// property creates it.
        /// </summary>
        [XmlElement(ElementName = "data")]
        public Data Data { get; set; }

        [XmlIgnore]
        public StepType StepType
        {
            get { return EnumUtil.TryParse(Type, StepType.MessageBuilder); }
            set { Type = value.GetValue(); }
        }

        [XmlIgnore]
        public StepExternalScript ExternalScript
        {
            get
            {
                if (_externalScript == null)
                {
                    // Reading any wrapper property assigns a new Data when none exists, so a later
                    // serialization writes a data element even if nothing was set on it.
                    _externalScript = new StepExternalScript(Data ?? (Data = new Data()));
                }

                return _externalScript;
            }
        }

        [XmlIgnore]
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

        [XmlIgnore]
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

        [XmlIgnore]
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

        [XmlIgnore]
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
    }
}
