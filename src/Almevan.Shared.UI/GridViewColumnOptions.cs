namespace Almevan.Shared.UI
{
    /// <summary>
    /// Options of a <see cref="CxGridView"/> column, kept in the column's Tag: whether its cells show the custom edit button.
    /// </summary>
    public class GridViewColumnOptions
    {
        #region Constructors

        public GridViewColumnOptions()
        {
        }

        public GridViewColumnOptions(bool isCustomEditEnabled)
        {
            IsCustomEditEnabled = isCustomEditEnabled;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets whether the cells of the column show the custom edit button.
        /// </summary>
        public bool IsCustomEditEnabled { get; set; }

        #endregion
    }
}
