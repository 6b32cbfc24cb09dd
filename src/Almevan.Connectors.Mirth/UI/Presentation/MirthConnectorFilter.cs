using System;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Connectors;
using Almevan.Connectors.Shared.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// A class representing a filter rule.
    /// </summary>
    public class Rule
    {
        #region Members

        private RuleJavaScript _javaScript;
        private RuleExternalScript _externalScript;
        private RuleRuleBuilder _ruleBuilder;

        #endregion

        #region Properties

        /// <summary>
        /// The sequence number of the rule
        /// </summary>
        [XmlElement(ElementName = "sequenceNumber")]
        public int SequenceNumber { get; set; }

        /// <summary>
        /// The name of the rule.
        /// </summary>
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The type of the rule.
        /// </summary>
        [XmlElement(ElementName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// The operator of the rule.
        /// </summary>
        [XmlElement(ElementName = "operator")]
        public string Operator { get; set; }

        /// <summary>
        /// The script of the rule,only used for JavaScript rules.
        /// </summary>
        [XmlElement(ElementName = "script")]
        public string Script { get; set; }

        /// <summary>
        /// The list of data entries in the rule, only used for Rule Builder rules.
        /// </summary>
        [XmlElement(ElementName = "data")]
        public Data Data { get; set; }

        /// <summary>
        /// Works with <see cref="Type"/> Getter and Setter.
        /// </summary>
        [XmlIgnore]
        public RuleType RuleType
        {
            get
            {
                return EnumUtil.TryParse(Type, RuleType.JavaScript, ParseEnumType.IgnoreCase);
            }
            set
            {
                Type = RuleTypeUtil.GetValue(value);
            }
        }

        /// <summary>
        /// Works with <see cref="Operator"/> Getter and Setter.
        /// </summary>
        [XmlIgnore]
        public OperatorType OperatorType
        {
            get
            {
                return EnumUtil.TryParse(Operator, OperatorType.None, ParseEnumType.IgnoreCase);
            }
            set
            {
                Operator = OperatorTypeUtil.GetValue(value);
            }
        }

        /// <summary>
        /// A helper function to access <see cref="RuleExternalScript"/>. It contains <see cref="Data"/>.
        /// </summary>
        [XmlIgnore]
        public RuleExternalScript ExternalScript
        {
            get
            {
                if (_externalScript == null)
                {
                    _externalScript = new RuleExternalScript(Data);
                }
                return _externalScript;
            }
        }

        /// <summary>
        /// A helper function to access <see cref="RuleJavaScript"/>. It contains <see cref="Data"/>.
        /// </summary>
        [XmlIgnore]
        public RuleJavaScript JavaScript
        {
            get
            {
                if (_javaScript == null)
                {
                    _javaScript = new RuleJavaScript(Data);
                }
                return _javaScript;
            }
        }

        /// <summary>
        /// A helper function to access <see cref="RuleRuleBuilder"/>. It contains <see cref="Data"/>.
        /// </summary>
        [XmlIgnore]
        public RuleRuleBuilder RuleBuilder
        {
            get
            {
                if (_ruleBuilder == null)
                {
                    _ruleBuilder = new RuleRuleBuilder(Data);
                }
                return _ruleBuilder;
            }
        }

        #endregion
    }
}
