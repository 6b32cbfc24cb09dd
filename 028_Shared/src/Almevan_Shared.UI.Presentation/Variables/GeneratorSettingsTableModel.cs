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
                }
            }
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
