namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// A criterion checked on the values selected by a JSON path.
    /// </summary>
    public class JsonEvaluationCriterion
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the criterion is checked.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the JSON path selecting the values.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets whether the operation must hold (Is) or not hold (IsNot).
        /// </summary>
        public FilterIsType IsType { get; set; }

        /// <summary>
        /// Gets or sets the operation checked.
        /// </summary>
        public FilterOperationType OperationType { get; set; }

        /// <summary>
        /// Gets or sets the value the operation compares with.
        /// </summary>
        public string ExpectedValue { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns the criterion as text.
        /// </summary>
        /// <returns>The path, operation and expected value.</returns>
        public override string ToString()
        {
            string isType = this.IsType == FilterIsType.Is ? string.Empty : "not ";
            return $"{this.Path} {isType}{this.OperationType} {this.ExpectedValue}".TrimEnd();
        }

        #endregion Methods
    }
}
