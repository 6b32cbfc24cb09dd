namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// A property present only in the base document.
    /// </summary>
    public class PropertyRemovedDifference : IJsonDifference
    {
        #region Properties

        /// <summary>
        /// Gets or sets the JSON path of the difference.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Gets or sets the value of the property (compact JSON).
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets the kind of difference.
        /// </summary>
        public string Type => "Property removed";

        /// <summary>
        /// Gets the description of the difference.
        /// </summary>
        public string Description => $"property \"{this.Property}\" removed (value was {this.Value})";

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
