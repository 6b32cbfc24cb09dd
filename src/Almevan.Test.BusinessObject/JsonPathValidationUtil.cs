/*
 * Provides extension methods that convert between JsonPathValidation and JsonEvaluationCriterion,
 * mapping the same five fields each way: Enabled, Path, IsType, OperationType and ExpectedValue.
 */
using Almevan.Shared.Json.Entities;

namespace Almevan.Test.BusinessObject
{
    public static class JsonPathValidationUtil
    {
        #region Public methods

        public static JsonEvaluationCriterion ToCriterion(this JsonPathValidation validation)
        {
            return new JsonEvaluationCriterion()
            {
                Enabled = validation.Enabled,
                Path = validation.Path,
                IsType = validation.IsType,
                OperationType = validation.OperationType,
                ExpectedValue = validation.ExpectedValue
            };
        }

        /// <summary>
        /// The result is typed as the base Validation, and any property outside these five keeps
        /// its default, so a round trip does not carry it.
        /// </summary>
        public static Validation ToValidation(this JsonEvaluationCriterion criterion)
        {
            return new JsonPathValidation()
            {
                Enabled = criterion.Enabled,
                Path = criterion.Path,
                IsType = criterion.IsType,
                OperationType = criterion.OperationType,
                ExpectedValue = criterion.ExpectedValue
            };
        }

        #endregion
    }
}
