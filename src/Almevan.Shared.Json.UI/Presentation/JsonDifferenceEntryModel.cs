using Almevan.Shared.Json.Entities;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// One row of the JSON differences grid.
    /// </summary>
    public class JsonDifferenceEntryModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonDifferenceEntryModel"/> class.
        /// </summary>
        public JsonDifferenceEntryModel(IJsonDifference difference)
        {
            Path = difference.Path;
            Type = difference.Type;
            Difference = difference.Description;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The JSON path of the difference, highlighted in both documents when the row is selected.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// The kind of difference.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// The description of the difference.
        /// </summary>
        public string Difference { get; private set; }

        #endregion
    }
}
