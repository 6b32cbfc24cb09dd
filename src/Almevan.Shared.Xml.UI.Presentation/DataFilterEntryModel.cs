using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// One row of the XML data filter grid, editing a <see cref="DataFilter"/> (each edit is announced, so that the
    /// grid's list tells its filters changed).
    /// </summary>
    public class DataFilterEntryModel : INotifyPropertyChanged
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

        public bool Enabled { get => DataFilter.Enabled; set { DataFilter.Enabled = value; OnPropertyChanged(nameof(Enabled)); } }

        public string OpeningParentheses { get => DataFilter.OpeningParentheses; set { DataFilter.OpeningParentheses = value; OnPropertyChanged(nameof(OpeningParentheses)); } }

        public OperatorType OperatorType { get => DataFilter.OperatorType; set { DataFilter.OperatorType = value; OnPropertyChanged(nameof(OperatorType)); } }

        public string XPath { get => DataFilter.XPath; set { DataFilter.XPath = value; OnPropertyChanged(nameof(XPath)); } }

        public FilterIsType IsType { get => DataFilter.IsType; set { DataFilter.IsType = value; OnPropertyChanged(nameof(IsType)); } }

        public FilterOperationType OperationType { get => DataFilter.OperationType; set { DataFilter.OperationType = value; OnPropertyChanged(nameof(OperationType)); } }

        public string Criteria { get => DataFilter.Criteria; set { DataFilter.Criteria = value; OnPropertyChanged(nameof(Criteria)); } }

        public string ClosingParentheses { get => DataFilter.ClosingParentheses; set { DataFilter.ClosingParentheses = value; OnPropertyChanged(nameof(ClosingParentheses)); } }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
