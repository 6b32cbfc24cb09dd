using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class represents the filter.
    /// </summary>
    public class DataFilter : IXmlSerializable
    {
        #region Serialization

        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_X_PATH = "XPath";
        public const string XML_ATTRIBUTE_IS_TYPE = "IsType";
        public const string XML_ATTRIBUTE_OPERATION_TYPE = "OperationType";
        public const string XML_ATTRIBUTE_CRITERIA = "Criteria";
        public const string XML_ATTRIBUTE_OPERATOR_TYPE = "OperatorType";
        public const string XML_ATTRIBUTE_OPENING_PARENTHESES = "OpeningParentheses";
        public const string XML_ATTRIBUTE_CLOSING_PARENTHESES = "ClosingParentheses";

        #endregion

        #region Constructors

        public DataFilter()
        {
            
        }

        public DataFilter(DataFilter copy)
        {
            if (copy != null)
            {
                this.CopyProperties(copy);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the <seealso cref="DataFilter"/> is enabled to be applied on messages. Otherwise, false.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// The XPath of the message element of the message to be applied on.
        /// </summary>
        public string XPath { get; set; }

        /// <summary>
        /// The Is Type condition.
        /// </summary>
        public FilterIsType IsType { get; set; }

        /// <summary>
        /// The Operation Type condition.
        /// </summary>
        public FilterOperationType OperationType { get; set; }

        /// <summary>
        /// The criteria of the data filter that combined with the <seealso cref="IsType"/> and <seealso cref="OperationType"/> are the filter condition.
        /// </summary>
        public string Criteria { get; set; }

        /// <summary>
        /// Operator used to precise the operator needed between filters.
        /// </summary>
        public OperatorType OperatorType { get; set; }

        /// <summary>
        /// Specifies the number of scoping to apply before the current filter.
        /// </summary>
        public string OpeningParentheses { get; set; }

        /// <summary>
        /// Specifies the number of scoping to apply after the current filter.
        /// </summary>
        public string ClosingParentheses { get; set; }

        #endregion

        #region Operations (fields and fact)

        public override bool Equals(object obj)
        {
            return this.Equals(obj as DataFilter);
        }

        public bool Equals(DataFilter other)
        {
            if (other == null)
                return false;

            return !(this.Enabled != other.Enabled || this.XPath != other.XPath || this.IsType != other.IsType || this.OperationType != other.OperationType || this.Criteria != other.Criteria || this.OperatorType != other.OperatorType || this.OpeningParentheses != other.OpeningParentheses || this.ClosingParentheses != other.ClosingParentheses);
        }

        public override int GetHashCode()
        {
            return this.Enabled.GetHashCode() ^ (!string.IsNullOrEmpty(this.XPath) ? this.XPath.GetHashCode() : 0) ^ this.IsType.GetHashCode() ^ this.OperationType.GetHashCode() ^ (!string.IsNullOrEmpty(this.Criteria) ? this.Criteria.GetHashCode() : 0) ^ OperatorType.GetHashCode() ^ (!string.IsNullOrEmpty(OpeningParentheses) ? OpeningParentheses.GetHashCode() : 0) ^ (!string.IsNullOrEmpty(ClosingParentheses) ? ClosingParentheses.GetHashCode() : 0);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            DataFilter dataFilterCandidate = MessageFilterPreferenceReaderUtil.ReadDataFilter(reader);

            this.CopyProperties(dataFilterCandidate);
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_ENABLED, this.Enabled.ToString());
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_X_PATH, this.XPath);
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_IS_TYPE, this.IsType.ToString());
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_OPERATION_TYPE, this.OperationType.ToString());
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_CRITERIA, this.Criteria);
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_OPERATOR_TYPE, this.OperatorType.ToString());
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_OPENING_PARENTHESES, this.OpeningParentheses);
            writer.WriteAttributeString(DataFilter.XML_ATTRIBUTE_CLOSING_PARENTHESES, this.ClosingParentheses);
        }

        #endregion

        #region Util

        private void CopyProperties(DataFilter dataFilter)
        {
            if (dataFilter != null)
            {
                this.Enabled = dataFilter.Enabled;
                this.XPath = dataFilter.XPath;
                this.IsType = dataFilter.IsType;
                this.OperationType = dataFilter.OperationType;
                this.Criteria = dataFilter.Criteria;
                this.OperatorType = dataFilter.OperatorType;
                this.OpeningParentheses = dataFilter.OpeningParentheses;
                this.ClosingParentheses = dataFilter.ClosingParentheses;
            }
        }

        #endregion
    }
}
