namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Settings model of a text file variable: the local and library paths of the file.
    /// </summary>
    public class GeneratorSettingsTextFileModel : SequenceGeneratorSettingsModel<TextFileVariable>
    {
        #region Constants

        public const string PROPERTY_FILE_PATH = "FilePath";
        public const string PROPERTY_LIBRARY_FILE_PATH = "LibraryFilePath";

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
