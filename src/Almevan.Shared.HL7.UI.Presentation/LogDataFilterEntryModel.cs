/*
 * Holds one editable filter row and converts it to and from a saved DataFilter. Element positions
 * are kept as text for the grid: the constructor writes a saved position of zero or less as an
 * empty string, and GetObjectFromModel parses the text back, with 0 for blank or non-numeric text.
 * Every filter property setter raises PropertyChanged. EnabledDisabled and CreationHandled are
 * plain flags that raise nothing and are not copied into the DataFilter.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One row of the data filter grid: a filter on an HL7 element, as edited by the user (each edit is announced,
    /// so that the list of the grid tells its filters changed).
    /// </summary>
    public class LogDataFilterEntryModel : INotifyPropertyChanged
    {
        #region Fields

        private bool _enabled;
        private string _openingParentheses;
        private OperatorType _operatorType;
        private string _segment;
        private string _field;
        private string _component;
        private string _subComponent;
        private FilterIsType _isType;
        private FilterOperationType _operationType;
        private string _criteria;
        private string _closingParentheses;

        #endregion

        #region Constructors

        public LogDataFilterEntryModel()
        {
            // A new row starts enabled, with "-" as its segment and empty parentheses rather than
            // null. Field, Component and SubComponent stay null, which the *Value properties read
            // as 0.
            Enabled = true;
            Segment = "-";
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
            // With a null saved filter, the row keeps the defaults set by this() and
            // CreationHandled stays false.
            if (dataFilter != null)
            {
                // No handler can be attached yet inside the constructor, so these setters raise
                // PropertyChanged with no subscribers.
                Enabled = dataFilter.Enabled;
                OpeningParentheses = dataFilter.OpeningParentheses;
                OperatorType = dataFilter.OperatorType;
                IsType = dataFilter.IsType;
                OperationType = dataFilter.OperationType;
                Criteria = dataFilter.Criteria;
                ClosingParentheses = dataFilter.ClosingParentheses;
                Segment = dataFilter.Segment;
                // A saved Field of 3 becomes "3", while 0 or a negative value becomes "", so the
                // cell shows blank. The blank text parses back to 0.
                Field = dataFilter.Field > 0 ? dataFilter.Field.ToString() : string.Empty;
                Component = dataFilter.Component > 0 ? dataFilter.Component.ToString() : string.Empty;
                SubComponent = dataFilter.SubComponent > 0 ? dataFilter.SubComponent.ToString() : string.Empty;
                // Only rows built from a non-null saved filter start as handled. The parameterless
                // constructor leaves this flag false.
                CreationHandled = true;
            }
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; OnPropertyChanged(nameof(Enabled)); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter was disabled because its segment is not in the log.
        /// </summary>
        public bool EnabledDisabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the new row was already handled by the presenter.
        /// </summary>
        public bool CreationHandled { get; set; }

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

        public string Segment
        {
            get { return _segment; }
            set { _segment = value; OnPropertyChanged(nameof(Segment)); }
        }

        public string Field
        {
            get { return _field; }
            set { _field = value; OnPropertyChanged(nameof(Field)); }
        }

        public string Component
        {
            get { return _component; }
            set { _component = value; OnPropertyChanged(nameof(Component)); }
        }

        public string SubComponent
        {
            get { return _subComponent; }
            set { _subComponent = value; OnPropertyChanged(nameof(SubComponent)); }
        }

        public FilterIsType IsType
        {
            get { return _isType; }
            set { _isType = value; OnPropertyChanged(nameof(IsType)); }
        }

        public FilterOperationType OperationType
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
        /// Returns Segment unchanged, including the "-" placeholder of a new row.
        /// </summary>
        public string SegmentValue
        {
            get { return Segment; }
        }

        /// <summary>
        /// The Field text is parsed on each read. For example, "12" gives 12, " 7" gives 7 because
        /// surrounding whitespace is allowed, "-2" gives -2, and "abc", "" or null give 0.
        /// </summary>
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

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Gets the filter this row stands for.
        /// </summary>
        /// <returns>Data filter.</returns>
        public DataFilter GetObjectFromModel()
        {
            // Builds a new DataFilter on each call, turning the position text back into numbers
            // through the *Value properties. Editing the row later does not change a filter
            // returned earlier.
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
            // int.TryParse returns false for null, empty, non-numeric or out-of-range text, so
            // every such value maps to 0 instead of throwing.
            return int.TryParse(value, out position) ? position : 0;
        }

        #endregion
    }
}
