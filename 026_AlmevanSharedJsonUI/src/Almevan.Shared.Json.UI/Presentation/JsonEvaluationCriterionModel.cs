using Almevan.Shared.Json.Entities;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// One row of the JSON evaluation criteria grid.
    /// </summary>
    public class JsonEvaluationCriterionModel
    {
        #region Properties

        public bool Enabled { get; set; }

        public string Path { get; set; }

        public FilterIsType IsType { get; set; }

        public FilterOperationType OperationType { get; set; }

        public string ExpectedValue { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the criterion the row stands for.
        /// </summary>
        public JsonEvaluationCriterion ToCriterion()
        {
            return new JsonEvaluationCriterion { Enabled = Enabled, Path = Path, IsType = IsType, OperationType = OperationType, ExpectedValue = ExpectedValue };
        }

        #endregion
    }
}
