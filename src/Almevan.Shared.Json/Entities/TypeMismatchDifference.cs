namespace Almevan.Shared.Json.Entities
{
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// A token whose JSON type differs between the base and the compared document.
    /// </summary>
    public class TypeMismatchDifference : IJsonDifference
    {
        #region Properties

        /// <summary>
        /// Gets or sets the JSON path of the difference.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the type of the token in the base document.
        /// </summary>
        public JTokenType BaseType { get; set; }

        /// <summary>
        /// Gets or sets the type of the token in the compared document.
        /// </summary>
        public JTokenType CompareToType { get; set; }

        /// <summary>
        /// Gets the kind of difference.
        /// </summary>
        public string Type => "Type mismatch";

        /// <summary>
        /// Gets the description of the difference.
        /// </summary>
        public string Description => $"type changed from {this.BaseType} to {this.CompareToType}";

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
