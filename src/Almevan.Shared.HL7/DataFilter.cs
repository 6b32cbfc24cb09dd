using System.Collections.Generic;
using System.Xml;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// A filter on the value of an element (segment, field, component or sub-component) of HL7 messages.
    /// Filters are combined with their operator and parentheses.
    /// </summary>
    public class DataFilter : FilterBase
    {
        #region Serialization

        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";

        /// <summary>
        /// The names the HL7 filter of another version writes for an operation, read as that operation.
        /// </summary>
        private static readonly Dictionary<string, FilterOperationType> OperationTypeNames = new Dictionary<string, FilterOperationType>
        {
            { "Equal", FilterOperationType.Equals }, { "GreaterEqualThan", FilterOperationType.GreaterThanOrEquals }, { "LessEqualThan", FilterOperationType.LessThanOrEquals },
            { "Contains", FilterOperationType.Like }, { "IsPresenced", FilterOperationType.Exists }, { "NotPresenced", FilterOperationType.Empty },
            { "MultipleValues", FilterOperationType.In }, { "TableValue", FilterOperationType.InTable }, { "IsIn", FilterOperationType.InTable }
        };

        #endregion

        #region Constructors

        public DataFilter()
        {
        }

        public DataFilter(DataFilter copy)
        {
            CopyProperties(copy);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The segment of the element filtered.
        /// </summary>
        public string Segment { get; set; }

        /// <summary>
        /// The field position (1-based) of the element filtered.
        /// </summary>
        public int Field { get; set; }

        /// <summary>
        /// The field repetition (1-based) of the element filtered; 0 or less for all repetitions.
        /// </summary>
        public int FieldRepetition { get; set; }

        /// <summary>
        /// The component position (1-based) of the element filtered; 0 or less for the whole field.
        /// </summary>
        public int Component { get; set; }

        /// <summary>
        /// The sub-component position (1-based) of the element filtered; 0 or less for the whole component.
        /// </summary>
        public int SubComponent { get; set; }

        /// <summary>
        /// The Operation Type condition (stored by its name in <see cref="FilterBase.OperationTypeValue"/>).
        /// </summary>
        public FilterOperationType OperationType
        {
            get { return OperationTypeValue != null && OperationTypeNames.ContainsKey(OperationTypeValue) ? OperationTypeNames[OperationTypeValue] : EnumUtil.TryParse(OperationTypeValue, default(FilterOperationType)); }
            set { OperationTypeValue = value.ToString(); }
        }

        public string Description { get; set; }

        #endregion

        #region Methods

        public override FilterBase Copy()
        {
            return new DataFilter(this);
        }

        private void CopyProperties(DataFilter copy)
        {
            if (copy != null)
            {
                base.CopyProperties(copy);
                Segment = copy.Segment;
                Field = copy.Field;
                FieldRepetition = copy.FieldRepetition;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
                Description = copy.Description;
            }
        }

        #endregion

        #region IXmlSerializable

        public override void ReadXml(XmlReader reader)
        {
            CopyProperties(LogFilterSelectorPreferenceReaderUtil.ReadDataFilter(reader));
        }

        public override void WriteXml(XmlWriter writer)
        {
            WriteXmlAttributes(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment ?? string.Empty);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_REPETITION, FieldRepetition.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString());
            if (!string.IsNullOrEmpty(Description))
                writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, Description);
        }

        #endregion
    }
}
