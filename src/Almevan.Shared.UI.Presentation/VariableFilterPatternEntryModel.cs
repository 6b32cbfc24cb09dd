namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one pattern of a variable filter pattern.
    /// </summary>
    public class VariableFilterPatternEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFilterPatternEntryModel"/> class: a new pattern, enabled.
        /// </summary>
        public VariableFilterPatternEntryModel()
        {
            Enabled = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableFilterPatternEntryModel"/> class.
        /// </summary>
        /// <param name="entry">The pattern.</param>
        public VariableFilterPatternEntryModel(VariableFilterPatternEntry entry)
        {
            Enabled = entry.Enabled;
            Pattern = entry.Pattern;
            CaseSensitive = entry.CaseSensitive;
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        public string Pattern { get; set; }

        public bool CaseSensitive { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the pattern as edited.
        /// </summary>
        public VariableFilterPatternEntry GetObjectFromModel()
        {
            return new VariableFilterPatternEntry { Enabled = Enabled, Pattern = Pattern, CaseSensitive = CaseSensitive };
        }

        #endregion
    }
}
