using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a text file variable: the local and library paths of the file, the column, rows and positions read,
    /// the order of the values and their limitation.
    /// </summary>
    public class GeneratorSettingsTextFileModel : SequenceGeneratorSettingsModel<TextFileVariable>
    {
        #region Constants

        public const string PROPERTY_FILE_PATH = "FilePath";
        public const string PROPERTY_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string PROPERTY_DISPLAY_FILE_PATH = "DisplayFilePath";
        public const string PROPERTY_COLUMN_ID = "ColumnId";
        public const string PROPERTY_COLUMN_DELIMITER = "ColumnDelimiter";
        public const string PROPERTY_MIN_ROW = "MinRow";
        public const string PROPERTY_MAX_ROW = "MaxRow";
        public const string PROPERTY_MIN_POSITION = "MinPosition";
        public const string PROPERTY_MAX_POSITION = "MaxPosition";
        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_IS_SEQUENCE = "IsSequence";
        public const string PROPERTY_IS_SEQUENCE_NEW = "IsSequenceNew";
        public const string PROPERTY_IS_SEQUENCE_CONTINUE = "IsSequenceContinue";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_USE_LIMITATION = "UseLimitation";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsTextFileModel"/> class.
        /// </summary>
        public GeneratorSettingsTextFileModel(TextFileVariable variable, bool isReadOnly, bool sequenceContinueEnabled)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
        }

        #endregion

        #region Properties

        public string FilePath
        {
            get { return _variable.FilePath; }
            set
            {
                if (!IsReadOnly && value != _variable.FilePath)
                {
                    _variable.FilePath = value;
                    OnPropertyChanged(PROPERTY_FILE_PATH);
                    OnPropertyChanged(PROPERTY_DISPLAY_FILE_PATH);
                }
            }
        }

        public string LibraryFilePath
        {
            get { return _variable.LibraryFilePath; }
        }

        /// <summary>
        /// The file as shown: the library file, else the local file; a path typed there is a local file.
        /// </summary>
        public string DisplayFilePath
        {
            get { return string.IsNullOrEmpty(_variable.LibraryFilePath) ? _variable.FilePath : _variable.LibraryFilePath; }
            set
            {
                if (value != DisplayFilePath)
                {
                    SetFilePath(value, string.Empty);
                }
            }
        }

        /// <summary>
        /// The column read (from 1; empty for the whole line).
        /// </summary>
        public string ColumnId
        {
            get { return IndexText(_variable.ColumnId); }
            set
            {
                int columnId = Math.Max(IndexValue(value), 0);
                if (!IsReadOnly && columnId != _variable.ColumnId)
                {
                    _variable.ColumnId = columnId;
                    OnPropertyChanged(PROPERTY_COLUMN_ID);
                }
            }
        }

        public string ColumnDelimiter
        {
            get { return _variable.ColumnDelimiter; }
            set
            {
                if (!IsReadOnly && value != _variable.ColumnDelimiter)
                {
                    _variable.ColumnDelimiter = value;
                    OnPropertyChanged(PROPERTY_COLUMN_DELIMITER);
                }
            }
        }

        /// <summary>
        /// The first row read (from 1; empty for the first line).
        /// </summary>
        public string MinRow
        {
            get { return IndexText(_variable.MinRow); }
            set
            {
                if (!IsReadOnly && IndexValue(value) != _variable.MinRow)
                {
                    _variable.MinRow = IndexValue(value);
                    OnPropertyChanged(PROPERTY_MIN_ROW);
                }
            }
        }

        /// <summary>
        /// The last row read (from 1; empty for the last line).
        /// </summary>
        public string MaxRow
        {
            get { return IndexText(_variable.MaxRow); }
            set
            {
                if (!IsReadOnly && IndexValue(value) != _variable.MaxRow)
                {
                    _variable.MaxRow = IndexValue(value);
                    OnPropertyChanged(PROPERTY_MAX_ROW);
                }
            }
        }

        /// <summary>
        /// The first character read in the value (from 1; empty for the first).
        /// </summary>
        public string MinPosition
        {
            get { return IndexText(_variable.MinPosition); }
            set
            {
                if (!IsReadOnly && IndexValue(value) != _variable.MinPosition)
                {
                    _variable.MinPosition = IndexValue(value);
                    OnPropertyChanged(PROPERTY_MIN_POSITION);
                }
            }
        }

        /// <summary>
        /// The last character read in the value (from 1; empty for the last).
        /// </summary>
        public string MaxPosition
        {
            get { return IndexText(_variable.MaxPosition); }
            set
            {
                if (!IsReadOnly && IndexValue(value) != _variable.MaxPosition)
                {
                    _variable.MaxPosition = IndexValue(value);
                    OnPropertyChanged(PROPERTY_MAX_POSITION);
                }
            }
        }

        public bool IsRandom
        {
            get { return !_variable.IsSequence; }
            set
            {
                if (!IsReadOnly && value && value != IsRandom)
                {
                    _variable.IsSequence = false;
                    OnPropertyChanged(PROPERTY_IS_RANDOM);
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE);
                }
            }
        }

        public bool IsSequence
        {
            get { return _variable.IsSequence; }
            set
            {
                if (!IsReadOnly && value && value != IsSequence)
                {
                    _variable.IsSequence = true;
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE);
                    OnPropertyChanged(PROPERTY_IS_RANDOM);
                }
            }
        }

        public bool IsSequenceNew
        {
            get { return _variable.IsSequenceRecycling; }
            set
            {
                if (!IsReadOnly && value && value != IsSequenceNew)
                {
                    _variable.IsSequenceRecycling = true;
                    _variable.SequenceValue = null;
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_NEW);
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_CONTINUE);
                    OnPropertyChanged(PROPERTY_PREVIOUS_VALUE);
                }
            }
        }

        public bool IsSequenceContinue
        {
            get { return !_variable.IsSequenceRecycling; }
            set
            {
                if (!IsReadOnly && value && value != IsSequenceContinue)
                {
                    _variable.IsSequenceRecycling = false;
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_CONTINUE);
                    OnPropertyChanged(PROPERTY_IS_SEQUENCE_NEW);
                }
            }
        }

        public bool AllowNull
        {
            get { return _variable.AllowNull; }
            set
            {
                if (!IsReadOnly && value != _variable.AllowNull)
                {
                    _variable.AllowNull = value;
                    OnPropertyChanged(PROPERTY_ALLOW_NULL);
                }
            }
        }

        public bool UseLimitation
        {
            get { return _variable.LimitationMin > 0 || _variable.LimitationMax > 0; }
            set
            {
                if (!IsReadOnly && value != UseLimitation)
                {
                    LimitationMin = _variable.GetDefaultLimitationMin(value);
                    LimitationMax = _variable.GetDefaultLimitationMax(value);
                    OnPropertyChanged(PROPERTY_USE_LIMITATION);
                }
            }
        }

        public long LimitationMin
        {
            get { return (long)_variable.LimitationMin; }
            set
            {
                value = value > 0 ? value : 0;

                if (!IsReadOnly && value != LimitationMin)
                {
                    _variable.LimitationMin = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MIN);
                }
            }
        }

        public long LimitationMax
        {
            get { return (long)_variable.LimitationMax; }
            set
            {
                if (!IsReadOnly && value != LimitationMax)
                {
                    _variable.LimitationMax = value;
                    OnPropertyChanged(PROPERTY_LIMITATION_MAX);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the local and the library path of the file.
        /// </summary>
        /// <param name="filePath">The local path.</param>
        /// <param name="libraryFilePath">The library path (empty for a local file).</param>
        public void SetFilePath(string filePath, string libraryFilePath)
        {
            if (!IsReadOnly)
            {
                _variable.LibraryFilePath = libraryFilePath;
                _variable.FilePath = filePath;
                OnPropertyChanged(PROPERTY_LIBRARY_FILE_PATH);
                OnPropertyChanged(PROPERTY_FILE_PATH);
                OnPropertyChanged(PROPERTY_DISPLAY_FILE_PATH);
            }
        }

        /// <summary>
        /// An index (row, position, column) as shown: empty when unset.
        /// </summary>
        private static string IndexText(int index)
        {
            return index > 0 ? index.ToString() : string.Empty;
        }

        /// <summary>
        /// An index (row, position, column) typed: unset (-1) when empty or not a number.
        /// </summary>
        private static int IndexValue(string text)
        {
            int index;
            return int.TryParse(text, out index) && index > 0 ? index : -1;
        }

        /// <summary>
        /// Tells whether the text is a valid minimum row index (empty when unset); if not, the tooltip says why.
        /// </summary>
        public bool MinRowConstraint(string text, out string tooltip)
        {
            return WholeNumberConstraint(text, out tooltip, isIndex: true);
        }

        /// <summary>
        /// Tells whether the text is a valid maximum row index (empty when unset); if not, the tooltip says why.
        /// </summary>
        public bool MaxRowConstraint(string text, out string tooltip)
        {
            return WholeNumberConstraint(text, out tooltip, _variable.MinRow, true);
        }

        /// <summary>
        /// Tells whether the text is a valid minimum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMinConstraint(string text, out string tooltip)
        {
            return WholeNumberConstraint(text, out tooltip);
        }

        /// <summary>
        /// Tells whether the text is a valid maximum; if not, the tooltip says why.
        /// </summary>
        public bool LimitationMaxConstraint(string text, out string tooltip)
        {
            return WholeNumberConstraint(text, out tooltip, _variable.LimitationMin);
        }

        /// <summary>
        /// Tells whether the text is a valid minimum position index (empty when unset); if not, the tooltip says why.
        /// </summary>
        public bool MinPositionConstraint(string text, out string tooltip)
        {
            return WholeNumberConstraint(text, out tooltip, isIndex: true);
        }

        /// <summary>
        /// Tells whether the text is a valid maximum position index (empty when unset); if not, the tooltip says why.
        /// </summary>
        public bool MaxPositionConstraint(string text, out string tooltip)
        {
            return WholeNumberConstraint(text, out tooltip, _variable.MinPosition, true);
        }

        #endregion
    }
}
