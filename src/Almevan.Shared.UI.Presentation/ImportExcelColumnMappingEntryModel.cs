using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the Excel column (worksheet, column, first and last row) from which one column of imported content is read.
    /// </summary>
    public abstract class ImportExcelColumnMappingEntryModel
    {
        #region Constants

        public const string PROPERTY_WORKSHEET = "Worksheet";
        public const string PROPERTY_COLUMN_INDEX = "ColumnIndex";
        public const string PROPERTY_START_ROW_INDEX = "StartRowIndex";
        public const string PROPERTY_END_ROW_INDEX = "EndRowIndex";

        #endregion

        #region Variables

        private string _worksheet;
        private int _columnIndex;
        private int _startRowIndex;
        private int _endRowIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportExcelColumnMappingEntryModel"/> class.
        /// </summary>
        /// <param name="columnName">The name of the column imported.</param>
        /// <param name="columnDisplayName">The name of the column as shown.</param>
        /// <param name="worksheet">The worksheet read.</param>
        /// <param name="columnIndex">The index of the Excel column read.</param>
        protected ImportExcelColumnMappingEntryModel(string columnName, string columnDisplayName, string worksheet, int columnIndex)
        {
            ColumnName = columnName;
            ColumnDisplayName = columnDisplayName;
            _worksheet = worksheet;
            _columnIndex = columnIndex;
        }

        #endregion

        #region Properties

        public string ColumnName { get; private set; }

        public string ColumnDisplayName { get; private set; }

        public string Worksheet
        {
            get { return _worksheet; }
            set { SetValue(ref _worksheet, value, PROPERTY_WORKSHEET); }
        }

        public int ColumnIndex
        {
            get { return _columnIndex; }
            set { SetValue(ref _columnIndex, value, PROPERTY_COLUMN_INDEX); }
        }

        /// <summary>
        /// Gets or sets the first row read (0: from the first row of the worksheet).
        /// </summary>
        public int StartRowIndex
        {
            get { return _startRowIndex; }
            set { SetValue(ref _startRowIndex, value, PROPERTY_START_ROW_INDEX); }
        }

        /// <summary>
        /// Gets or sets the last row read (0: to the last row of the worksheet).
        /// </summary>
        public int EndRowIndex
        {
            get { return _endRowIndex; }
            set { SetValue(ref _endRowIndex, value, PROPERTY_END_ROW_INDEX); }
        }

        /// <summary>
        /// Gets or sets the first row as shown: empty when none is given.
        /// </summary>
        public string StartRowIndexDisplayValue
        {
            get { return _startRowIndex > 0 ? _startRowIndex.ToString() : string.Empty; }
            set { StartRowIndex = ParseRowIndex(value); }
        }

        /// <summary>
        /// Gets or sets the last row as shown: empty when none is given.
        /// </summary>
        public string EndRowIndexDisplayValue
        {
            get { return _endRowIndex > 0 ? _endRowIndex.ToString() : string.Empty; }
            set { EndRowIndex = ParseRowIndex(value); }
        }

        #endregion

        #region Events

        public event EventHandler<DataChangedEventArgs> DataChanged;

        #endregion

        #region Methods

        private static int ParseRowIndex(string value)
        {
            int result;
            return int.TryParse(value, out result) && result > 0 ? result : 0;
        }

        private void SetValue<T>(ref T field, T value, string propertyName)
        {
            if (!Equals(field, value))
            {
                T oldValue = field;
                field = value;

                if (DataChanged != null)
                {
                    DataChanged(this, new DataChangedEventArgs(this, propertyName, oldValue, value));
                }
            }
        }

        #endregion
    }
}
