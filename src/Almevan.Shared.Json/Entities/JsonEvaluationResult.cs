namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// The outcome of a criterion on one value of a JSON document.
    /// </summary>
    public class JsonEvaluationResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the value meets the criterion.
        /// </summary>
        public bool Succeeded { get; set; }

        /// <summary>
        /// Gets or sets the JSON path of the value.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the value evaluated.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the criterion evaluated.
        /// </summary>
        public JsonEvaluationCriterion Criterion { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the result as one line of text.
        /// </summary>
        /// <returns>The outcome, path, value and criterion.</returns>
        public override string ToString()
        {
            string outcome = this.Succeeded ? "Succeeded" : "Failed";
            return $"{outcome}: '{this.Path}' = \"{this.Value}\" (criterion: {this.Criterion})";
        }

        #endregion Methods
    }
}
