using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// A filter on the value of an element (segment, field, component or sub-component) of HL7 messages.
    /// Filters are combined with their operator and parentheses.
    /// </summary>
    public class DataFilter
    {
        #region Constructors

        public DataFilter()
        {
        }

        public DataFilter(DataFilter copy)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                Segment = copy.Segment;
                Field = copy.Field;
                FieldRepetition = copy.FieldRepetition;
                Component = copy.Component;
                SubComponent = copy.SubComponent;
                IsType = copy.IsType;
                OperationType = copy.OperationType;
                Criteria = copy.Criteria;
                OperatorType = copy.OperatorType;
                OpeningParentheses = copy.OpeningParentheses;
                ClosingParentheses = copy.ClosingParentheses;
                Description = copy.Description;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the filter is applied on messages.
        /// </summary>
        public bool Enabled { get; set; }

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
        /// The Is Type condition.
        /// </summary>
        public FilterIsType IsType { get; set; }

        /// <summary>
        /// The Operation Type condition.
        /// </summary>
        public FilterOperationType OperationType { get; set; }

        /// <summary>
        /// The operation type as its name, as it is stored in files.
        /// </summary>
        public string OperationTypeValue
        {
            get { return OperationType.ToString(); }
            set { OperationType = EnumUtil.TryParse(value, default(FilterOperationType)); }
        }

        /// <summary>
        /// The criteria that, with <see cref="IsType"/> and <see cref="OperationType"/>, makes the condition.
        /// </summary>
        public string Criteria { get; set; }

        /// <summary>
        /// The operator between this filter and the previous one.
        /// </summary>
        public OperatorType OperatorType { get; set; }

        /// <summary>
        /// The scopes opened before this filter.
        /// </summary>
        public string OpeningParentheses { get; set; }

        /// <summary>
        /// The scopes closed after this filter.
        /// </summary>
        public string ClosingParentheses { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Gets whether the filter uses the settings of the advanced mode (parentheses or the Or operator), so that
        /// it cannot be evaluated on its own.
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            get { return !string.IsNullOrEmpty(OpeningParentheses) || !string.IsNullOrEmpty(ClosingParentheses) || OperatorType == OperatorType.Or; }
        }

        #endregion
    }
}
