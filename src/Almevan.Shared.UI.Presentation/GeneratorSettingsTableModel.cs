using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a table variable: the table library file, the table chosen in it and the library document it belongs to.
    /// </summary>
    public class GeneratorSettingsTableModel : SequenceGeneratorSettingsModel<TableVariable>
    {
        #region Constants

        public const string PROPERTY_FILE_PATH = "FilePath";
        public const string PROPERTY_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string PROPERTY_TABLE_ID = "TableId";
        public const string PROPERTY_DISPLAY_FILE_PATH = "DisplayFilePath";
        public const string PROPERTY_IS_EDIT_TABLE_ENABLED = "IsEditTableEnabled";
        public const string PROPERTY_IS_RANDOM = "IsRandom";
        public const string PROPERTY_IS_SEQUENCE = "IsSequence";
        public const string PROPERTY_IS_SEQUENCE_NEW = "IsSequenceNew";
        public const string PROPERTY_IS_SEQUENCE_CONTINUE = "IsSequenceContinue";
        public const string PROPERTY_ALLOW_NULL = "AllowNull";
        public const string PROPERTY_USE_LIMITATION = "UseLimitation";
        public const string PROPERTY_LIMITATION_MIN = "LimitationMin";
        public const string PROPERTY_LIMITATION_MAX = "LimitationMax";

        #endregion

        #region Variables

        private readonly List<GeneratorModel> _generators;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneratorSettingsTableModel"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="libraryDocument">The library document whose tables are used.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the variable cannot be changed.</param>
        /// <param name="tableLibraryIsReadOnly">if set to <c>true</c> the table library cannot be changed.</param>
        /// <param name="sequenceContinueEnabled">if set to <c>true</c> the sequence may continue from the previous value.</param>
        /// <param name="generators">The other generators, whose names may stand in the file path.</param>
        public GeneratorSettingsTableModel(TableVariable variable, LibraryDocument libraryDocument, bool isReadOnly, bool tableLibraryIsReadOnly, bool sequenceContinueEnabled, List<GeneratorModel> generators)
            : base(variable, isReadOnly, sequenceContinueEnabled)
        {
            LibraryDocument = libraryDocument;
            TableLibraryIsReadOnly = tableLibraryIsReadOnly;
            _generators = generators ?? new List<GeneratorModel>();
        }

        #endregion

        #region Properties

        public LibraryDocument LibraryDocument { get; private set; }

        public bool TableLibraryIsReadOnly { get; private set; }

        public string FilePath
        {
            get { return _variable.FilePath; }
            set
            {
                if (value != _variable.FilePath)
                {
                    _variable.FilePath = value;
                    OnPropertyChanged(PROPERTY_FILE_PATH);
                    OnPropertyChanged(PROPERTY_DISPLAY_FILE_PATH);
                    OnPropertyChanged(PROPERTY_IS_EDIT_TABLE_ENABLED);
                }
            }
        }

        /// <summary>
        /// The table library as shown: the library file, else the local file; a path typed there is a local file.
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
        /// Tells whether the table library can be opened in the table editor: a file is set.
        /// </summary>
        public bool IsEditTableEnabled
        {
            get { return !string.IsNullOrEmpty(_variable.FilePath); }
        }

        public string LibraryFilePath
        {
            get { return _variable.LibraryFilePath; }
        }

        public string TableId
        {
            get { return _variable.TableId; }
            set
            {
                if (!IsReadOnly && value != _variable.TableId)
                {
                    _variable.TableId = value;
                    OnPropertyChanged(PROPERTY_TABLE_ID);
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
                OnPropertyChanged(PROPERTY_IS_EDIT_TABLE_ENABLED);
            }
        }

        /// <summary>
        /// Gets the path with the generator names it holds replaced with their values.
        /// </summary>
        /// <param name="path">The path.</param>
        public string GetInstantiatedPath(string path)
        {
            return Generator.ReplaceGeneratorValues(path, _generators.Select(entry => entry.GetObjectFromModel()).ToList());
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

        #endregion
    }
}
