using System;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One row of the data filter grid: a filter on an HL7 element, as edited by the user.
    /// </summary>
    public class LogDataFilterEntryModel
    {
        #region Constructors

        public LogDataFilterEntryModel()
        {
            Enabled = true;
            OpeningParentheses = string.Empty;
            ClosingParentheses = string.Empty;
        }

        /// <summary>
        /// Creates the row of a saved filter.
        /// </summary>
        /// <param name="dataFilter">Saved filter.</param>
        public LogDataFilterEntryModel(DataFilter dataFilter)
            : this()
        {
            if (dataFilter != null)
            {
                Enabled = dataFilter.Enabled;
                OpeningParentheses = dataFilter.OpeningParentheses;
                OperatorType = dataFilter.OperatorType;
                IsType = dataFilter.IsType;
                OperationType = dataFilter.OperationType;
                Criteria = dataFilter.Criteria;
                ClosingParentheses = dataFilter.ClosingParentheses;
                Segment = dataFilter.Segment;
                Field = dataFilter.Field > 0 ? dataFilter.Field.ToString() : string.Empty;
                Component = dataFilter.Component > 0 ? dataFilter.Component.ToString() : string.Empty;
                SubComponent = dataFilter.SubComponent > 0 ? dataFilter.SubComponent.ToString() : string.Empty;
                CreationHandled = true;
            }
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the filter was disabled because its segment is not in the log.
        /// </summary>
        public bool EnabledDisabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the new row was already handled by the presenter.
        /// </summary>
        public bool CreationHandled { get; set; }

        public string OpeningParentheses { get; set; }

        public OperatorType OperatorType { get; set; }

        public string Segment { get; set; }

        public string Field { get; set; }

        public string Component { get; set; }

        public string SubComponent { get; set; }

        public FilterIsType IsType { get; set; }

        public FilterOperationType OperationType { get; set; }

        public string Criteria { get; set; }

        public string ClosingParentheses { get; set; }

        public string SegmentValue
        {
            get { return Segment; }
        }

        public int FieldValue
        {
            get { return ToPosition(Field); }
        }

        public int ComponentValue
        {
            get { return ToPosition(Component); }
        }

        public int SubComponentValue
        {
            get { return ToPosition(SubComponent); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the filter this row stands for.
        /// </summary>
        /// <returns>Data filter.</returns>
        public DataFilter GetObjectFromModel()
        {
            return new DataFilter
            {
                Enabled = Enabled,
                OpeningParentheses = OpeningParentheses,
                OperatorType = OperatorType,
                IsType = IsType,
                OperationType = OperationType,
                Criteria = Criteria,
                ClosingParentheses = ClosingParentheses,
                Segment = Segment,
                Field = FieldValue,
                Component = ComponentValue,
                SubComponent = SubComponentValue
            };
        }

        private static int ToPosition(string value)
        {
            int position;
            return int.TryParse(value, out position) ? position : 0;
        }

        #endregion
    }
}
