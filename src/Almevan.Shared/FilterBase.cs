/*
 * Base for serializable filter conditions: each holds an enabled flag, an operator joining it to
 * its neighbour, optional parentheses, an is-type, an operation value and criteria text.
 * Subclasses implement Copy, ReadXml and WriteXml, and can reuse CopyProperties to clone the
 * shared fields and WriteXmlAttributes to emit them. Equals compares those seven fields one by
 * one.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public abstract class FilterBase : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";
        
        #region Attributes

        public bool Enabled { get; set; }
        public string OpeningParentheses { get; set; }
        public OperatorType OperatorType { get; set; }
        public FilterIsType IsType { get; set; }
        public string OperationTypeValue { get; set; }
        public string Criteria { get; set; }
        public string ClosingParentheses { get; set; }

        /// <summary>
        /// Flags filters that use settings beyond a single condition wrapped in at most one plain
        /// pair of parentheses.
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            get 
            {
                // An Or operator always counts as advanced, whatever the parentheses hold.
                if (OperatorType == OperatorType.Or)
                {
                    return true;
                }
                // && binds tighter than ||, so this is false only when both parentheses are empty
                // or they are exactly "(" and ")"; for example "((" with ")" gives true, as does
                // "(" with an empty closing side.
                return !(string.IsNullOrEmpty(OpeningParentheses) && string.IsNullOrEmpty(ClosingParentheses) ||
                       (OpeningParentheses == "(" && ClosingParentheses == ")")); 
            }
        }
        #endregion

        #region Operator Support
        public abstract FilterBase Copy();

        public bool Equals(FilterBase obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The same instance skips the field-by-field comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Strings compare by value with ==, so two null criteria are equal but null and empty
            // are not.
            return Enabled == obj.Enabled &&
                OpeningParentheses == obj.OpeningParentheses &&
                OperatorType == obj.OperatorType &&
                IsType == obj.IsType &&
                OperationTypeValue == obj.OperationTypeValue &&                
                Criteria == obj.Criteria &&
                ClosingParentheses == obj.ClosingParentheses;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the shared fields from the argument into this instance; a null argument leaves
        /// every field unchanged.
        /// </summary>
        protected void CopyProperties(FilterBase copy)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                OperatorType = copy.OperatorType;
                OpeningParentheses = copy.OpeningParentheses;
                IsType = copy.IsType;
                OperationTypeValue = copy.OperationTypeValue;
                Criteria = copy.Criteria;
                ClosingParentheses = copy.ClosingParentheses;
            }
        }
        #endregion

        #region Serialization
        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);

        protected void WriteXmlAttributes(XmlWriter writer)
        {
            // The bool and the enums are written with ToString, so they appear by name, for
            // example "True" or "Or".
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_TYPE, IsType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATION_TYPE, OperationTypeValue);
            writer.WriteAttributeString(XML_ATTRIBUTE_CRITERIA, Criteria);
            writer.WriteAttributeString(XML_ATTRIBUTE_OPERATOR_TYPE, OperatorType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_OPENING_PARENTHESES, OpeningParentheses);
            writer.WriteAttributeString(XML_ATTRIBUTE_CLOSING_PARENTHESES, ClosingParentheses);
        }

        protected void WriteXmlElements(XmlWriter writer)
        {

        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        #endregion
    }
}
