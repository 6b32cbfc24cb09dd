namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// A value that differs between the base and the compared document.
    /// </summary>
    public class ValueChangedDifference : IJsonDifference
    {
        #region Properties

        /// <summary>
        /// Gets or sets the JSON path of the difference.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the name of the property holding the value (empty for an array item or the root).
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Gets or sets the value in the base document.
        /// </summary>
        public string BaseValue { get; set; }

        /// <summary>
        /// Gets or sets the value in the compared document.
        /// </summary>
        public string CompareToValue { get; set; }

        /// <summary>
        /// Gets the kind of difference.
        /// </summary>
        public string Type => "Value changed";

        /// <summary>
        /// Gets the description of the difference.
        /// </summary>
        public string Description => $"value changed from \"{this.BaseValue}\" to \"{this.CompareToValue}\"";

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the difference as one line of text.
        /// </summary>
        /// <returns>The kind, path and description of the difference.</returns>
        public override string ToString()
        {
            return $"{this.Type} at '{this.Path}': {this.Description}";
        }

        #endregion Methods
    }
}
