using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// One row of the XML data filter grid, editing a <see cref="DataFilter"/>.
    /// </summary>
    public class DataFilterEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFilterEntryModel"/> class.
        /// </summary>
        public DataFilterEntryModel(DataFilter dataFilter)
        {
            DataFilter = dataFilter;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited data filter.
        /// </summary>
        public DataFilter DataFilter { get; private set; }

        public bool Enabled { get => DataFilter.Enabled; set => DataFilter.Enabled = value; }

        public string OpeningParentheses { get => DataFilter.OpeningParentheses; set => DataFilter.OpeningParentheses = value; }

        public OperatorType OperatorType { get => DataFilter.OperatorType; set => DataFilter.OperatorType = value; }

        public string XPath { get => DataFilter.XPath; set => DataFilter.XPath = value; }

        public FilterIsType IsType { get => DataFilter.IsType; set => DataFilter.IsType = value; }

        public FilterOperationType OperationType { get => DataFilter.OperationType; set => DataFilter.OperationType = value; }

        public string Criteria { get => DataFilter.Criteria; set => DataFilter.Criteria = value; }

        public string ClosingParentheses { get => DataFilter.ClosingParentheses; set => DataFilter.ClosingParentheses = value; }

        #endregion
    }
}
