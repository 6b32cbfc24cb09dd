namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// Options of a JSON comparison.
    /// </summary>
    public class JsonComparisonOptions
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonOptions"/> class, with an empty filter.
        /// </summary>
        public JsonComparisonOptions()
        {
            this.Filter = new JsonComparisonFilter();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonOptions"/> class, copy of other options.
        /// </summary>
        /// <param name="copy">The options copied.</param>
        public JsonComparisonOptions(JsonComparisonOptions copy)
        {
            this.Filter = copy.Filter != null ? new JsonComparisonFilter(copy.Filter) : null;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the filter of the differences.
        /// </summary>
        public JsonComparisonFilter Filter { get; set; }

        #endregion Properties
    }
}
