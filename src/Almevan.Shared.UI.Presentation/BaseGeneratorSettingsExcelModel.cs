using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the settings models of a variable read from an Excel file (values or mapping table):
    /// the local and library paths of the file and its worksheet.
    /// </summary>
    public abstract class BaseGeneratorSettingsExcelModel : GeneratorSettingsModel<ExcelFileVariable>
    {
        #region Constants

        public const string PROPERTY_FILE_PATH = "FilePath";
        public const string PROPERTY_LIBRARY_FILE_PATH = "LibraryFilePath";
        public const string PROPERTY_WORKSHEET_NAME = "WorksheetName";

        #endregion

        #region Variables

        private readonly List<GeneratorModel> _generators;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGeneratorSettingsExcelModel"/> class.
        /// </summary>
        /// <param name="variable">The variable edited.</param>
        /// <param name="generators">The other generators, whose names may stand in the file path.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the variable cannot be changed.</param>
        protected BaseGeneratorSettingsExcelModel(ExcelFileVariable variable, List<GeneratorModel> generators, bool isReadOnly)
            : base(variable, isReadOnly)
        {
            _generators = generators ?? new List<GeneratorModel>();
        }

        #endregion

        #region Properties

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
            set
            {
                if (!IsReadOnly && value != _variable.LibraryFilePath)
                {
                    _variable.LibraryFilePath = value;
                    OnPropertyChanged(PROPERTY_LIBRARY_FILE_PATH);
                }
            }
        }

        public string WorksheetName
        {
            get { return _variable.WorksheetName; }
            set
            {
                if (!IsReadOnly && value != _variable.WorksheetName)
                {
                    _variable.WorksheetName = value;
                    OnPropertyChanged(PROPERTY_WORKSHEET_NAME);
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

        #endregion
    }
}
