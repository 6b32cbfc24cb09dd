/*
 * Wraps a GapAnalysisDifferenceFilterEntry as a bindable grid row. The constructor copies each
 * value of the entry into backing fields, each property setter raises PropertyChanged, and
 * GetObjectFromModel builds a new entry from the current values. The operation is held as a
 * wrapper while the row is edited and is unwrapped back to its enum only when an entry is built.
 * ContainsAdvancedSettings is computed on such a freshly built entry, so it follows the latest
 * edits, and ResetToBasicFilter goes through the setters so that bound views see each change.
 */
using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// One row of the gap analysis difference filter grid, editing a <see cref="GapAnalysisDifferenceFilterEntry"/>.
    /// The operation is shown as a <see cref="GapAnalysisFilterOperationTypeWrapper"/>, which holds both kinds of operation.
    /// </summary>
    public class GapAnalysisDifferenceFilterEntryModel : INotifyPropertyChanged
    {
        #region Fields

        private bool _enabled;
        private string _openingParentheses;
        private OperatorType _operatorType;
        private GapAnalysisDifferenceGridType _gridType;
        private GapAnalysisSide _gapAnalysisSide;
        private string _propertyName;
        private FilterIsType _isType;
        /// <summary>
        /// Holds either kind of operation. It stays null after the parameterless constructor, and
        /// GetObjectFromModel turns a null wrapper into a null operation.
        /// </summary>
        private GapAnalysisFilterOperationTypeWrapper _operationType;
        private string _criteria;
        private string _closingParentheses;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// All fields keep their defaults here, including a null operation wrapper.
        /// </summary>
        public GapAnalysisDifferenceFilterEntryModel()
        {
        }

        public GapAnalysisDifferenceFilterEntryModel(GapAnalysisDifferenceFilterEntry entry)
        {
            // A null entry leaves the row exactly as the parameterless constructor would.
            if (entry != null)
            {
                // The backing fields are written directly rather than through the properties, so
                // no PropertyChanged is raised while the row is being built.
                _enabled = entry.Enabled;
                _openingParentheses = entry.OpeningParentheses;
                _operatorType = entry.OperatorType;
                _gridType = entry.GridType;
                _gapAnalysisSide = entry.GapAnalysisSide;
                _propertyName = entry.PropertyName;
                _isType = entry.IsType;
                // The entry's OperationType first tries GapAnalysisFilterOperationType by the
                // stored name and otherwise parses a FilterOperationType. The wrapper is then
                // looked up from whichever enum value that produces.
                _operationType = GapAnalysisFilterOperationTypeWrapper.GetGapAnalysisFilterOperationTypeWrapper(entry.OperationType);
                _criteria = entry.Criteria;
                _closingParentheses = entry.ClosingParentheses;
            }
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnPropertyChanged(nameof(Enabled)); }
        }

        public string OpeningParentheses
        {
            get { return _openingParentheses; }
            set { _openingParentheses = value; OnPropertyChanged(nameof(OpeningParentheses)); }
        }

        public OperatorType OperatorType
        {
            get { return _operatorType; }
            set { _operatorType = value; OnPropertyChanged(nameof(OperatorType)); }
        }

        public GapAnalysisDifferenceGridType GridType
        {
            get { return _gridType; }
            set { _gridType = value; OnPropertyChanged(nameof(GridType)); }
        }

        public GapAnalysisSide GapAnalysisSide
        {
            get { return _gapAnalysisSide; }
            set { _gapAnalysisSide = value; OnPropertyChanged(nameof(GapAnalysisSide)); }
        }

        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; OnPropertyChanged(nameof(PropertyName)); }
        }

        public FilterIsType IsType
        {
            get { return _isType; }
            set { _isType = value; OnPropertyChanged(nameof(IsType)); }
        }

        public GapAnalysisFilterOperationTypeWrapper OperationType
        {
            get { return _operationType; }
            set { _operationType = value; OnPropertyChanged(nameof(OperationType)); }
        }

        public string Criteria
        {
            get { return _criteria; }
            set { _criteria = value; OnPropertyChanged(nameof(Criteria)); }
        }

        public string ClosingParentheses
        {
            get { return _closingParentheses; }
            set { _closingParentheses = value; OnPropertyChanged(nameof(ClosingParentheses)); }
        }

        /// <summary>
        /// True when the filter uses what only the advanced mode shows: the Or operator or other parentheses than one pair.
        /// </summary>
        public bool ContainsAdvancedSettings
        {
            // A new entry is built on every read, so the result always matches the current field
            // values.
            get { return GetObjectFromModel().ContainsAdvancedSettings; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turns the filter into one the basic mode shows: And instead of Or, one pair of parentheses.
        /// </summary>
        public void ResetToBasicFilter()
        {
            // Only Or is rewritten to And; an And operator is left as it is.
            if (OperatorType == OperatorType.Or)
            {
                OperatorType = OperatorType.And;
            }
            // Any existing parentheses are overwritten, so an opening "((" becomes "(" and nested
            // grouping is lost. Each assignment also raises its own PropertyChanged.
            OpeningParentheses = "(";
            ClosingParentheses = ")";
        }

        public GapAnalysisDifferenceFilterEntry GetObjectFromModel()
        {
            // A new entry is created on every call, and the model keeps no reference to the entry
            // it was constructed from. A null wrapper yields a null OperationType, which the
            // entry's setter stores as a null name.
            return new GapAnalysisDifferenceFilterEntry
            {
                Enabled = Enabled,
                OpeningParentheses = OpeningParentheses,
                OperatorType = OperatorType,
                GridType = GridType,
                GapAnalysisSide = GapAnalysisSide,
                PropertyName = PropertyName,
                IsType = IsType,
                OperationType = OperationType != null ? OperationType.OperationType : null,
                Criteria = Criteria,
                ClosingParentheses = ClosingParentheses
            };
        }

        private void OnPropertyChanged(string propertyName)
        {
            // When no handler is attached, nothing is invoked.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
