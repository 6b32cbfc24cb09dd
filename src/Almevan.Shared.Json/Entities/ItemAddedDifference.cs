namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// An array item present only in the compared document.
    /// </summary>
    public class ItemAddedDifference : IJsonDifference
    {
        #region Properties

        /// <summary>
        /// Gets or sets the JSON path of the difference.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets the kind of difference.
        /// </summary>
        public string Type => "Item added";

        /// <summary>
        /// Gets the description of the difference.
        /// </summary>
        public string Description => "item added";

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
