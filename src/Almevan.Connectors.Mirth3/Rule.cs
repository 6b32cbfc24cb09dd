using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Rule
    /// </summary>
    public class Rule : IXmlSerializable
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
        /// XML element name "type"
        /// </summary>
        public const string XML_ELEMENT_TYPE = "type";
        /// <summary>
        /// XML element name "operator"
        /// </summary>
        public const string XML_ELEMENT_OPERATOR = "operator";
        /// <summary>
        /// XML element name "script"
        /// </summary>
        public const string XML_ELEMENT_SCRIPT = "script";
        /// <summary>
        /// XML element name "data"
        /// </summary>
        public const string XML_ELEMENT_DATA = "data";

        private RuleExternalScript _externalScript;
        private RuleJavaScript _javaScript;
        private RuleRuleBuilder _ruleBuilder;

        /// <summary>
        /// The order of the rule in a list of rules.
        /// </summary>
        public int SequenceNumber { get; set; }
        /// <summary>
        /// Name of the rule.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Type of the rule. Javascript | External Script | Rule Builder
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Operator for the rule.
        /// </summary>
        public string Operator { get; set; }
        /// <summary>
        /// Script property; not in use.
        /// 
        /// </summary>
        public string Script { get; set; }
        /// <summary>
        /// Set of key-value pairs to store the rule's specific properties.
        /// </summary>
        public Data Data { get; set; }
        
        /// <summary>
        /// Converts the string "Type" into an enum when requested
        /// </summary>
        public RuleType RuleType
        {
            get { return EnumUtil.TryParse<RuleType>(Type, Almevan.Connectors.Mirth3.RuleType.JavaScript, ParseEnumType.Description); }
            set { Type = RuleTypeUtil.GetValue(value); }
        }

        /// <summary>
        /// Converts the string "Operator" into an enum when requested
        /// </summary>
        public OperatorType OperatorType
        {
            get { return EnumUtil.TryParse<OperatorType>(Operator, Almevan.Connectors.Mirth3.OperatorType.None, ParseEnumType.Description); }
            set { Operator = OperatorTypeUtil.GetValue(value); }
        }

        /// <summary>
        /// Getter for "externalScript"
        /// </summary>
        public RuleExternalScript ExternalScript
        {
            get
            {
                if (_externalScript == null)
                {
                    if (Data == null)
                    {
                        Data = new Data();
                    }
                    _externalScript = new RuleExternalScript(Data);
                }
                return _externalScript;
            }
        }

        /// <summary>
        /// Getter for "javaScript"
        /// </summary>
        public RuleJavaScript JavaScript
        {
            get
            {
                if (_javaScript == null)
                {
                    if (Data == null)
                    {
                        Data = new Data();
                    }
                    _javaScript = new RuleJavaScript(Data);
                }
                return _javaScript;
            }
        }

        /// <summary>
        /// Getter for "ruleBuilder"
        /// </summary>
        public RuleRuleBuilder RuleBuilder
        {
            get
            {
                if (_ruleBuilder == null)
                {
                    if (Data == null)
                    {
                        Data = new Data();
                    }
                    _ruleBuilder = new RuleRuleBuilder(Data);
                }
                return _ruleBuilder;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() != XmlNodeType.Element)
            {
                return;
            }

            bool isEmpty = reader.IsEmptyElement;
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
                
                if (reader.LocalName == XML_ELEMENT_TYPE)
                {
                    Type = reader.ReadElementString();

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_OPERATOR)
                {
                    Operator = reader.ReadElementString();

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_SCRIPT)
                {
                    Script = reader.ReadElementString();

                    continue;
                }

                if (reader.LocalName == XML_ELEMENT_DATA)
                {
                    Data = new Data();
                    Data.ReadXml(reader);

                    continue;
                }

                reader.Skip();
            }

            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(XML_ELEMENT_SEQUENCE_NUMBER, SequenceNumber.ToString());
            writer.WriteElementString(XML_ELEMENT_NAME, Name);
            writer.WriteElementString(XML_ELEMENT_TYPE, Type);
            writer.WriteElementString(XML_ELEMENT_OPERATOR, Operator);
            writer.WriteElementString(XML_ELEMENT_SCRIPT, Script);

            if (Data != null)
            {
                writer.WriteStartElement(XML_ELEMENT_DATA);
                Data.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
