namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// Options of a JSON evaluation.
    /// </summary>
    public class JsonEvaluationOptions
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether values are compared case-sensitively (not by default).
        /// </summary>
        public bool CaseSensitive { get; set; }

        #endregion Properties
    }
}
