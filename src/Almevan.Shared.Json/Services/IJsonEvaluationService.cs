namespace Almevan.Shared.Json.Services
{
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.Json.Entities;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Evaluates criteria on the values of a JSON document.
    /// </summary>
    public interface IJsonEvaluationService
    {
        /// <summary>
        /// Evaluates criteria on a JSON text.
        /// </summary>
        /// <param name="jsonDocument">The JSON text.</param>
        /// <param name="criteria">The criteria.</param>
        /// <param name="options">The evaluation options.</param>
        /// <param name="specificationDefinition">The profile whose tables the InTable criteria use, or null.</param>
        /// <returns>One result per value selected by an enabled criterion.</returns>
        IEnumerable<JsonEvaluationResult> Evaluate(string jsonDocument, IEnumerable<JsonEvaluationCriterion> criteria, JsonEvaluationOptions options, SpecificationDefinition specificationDefinition);

        /// <summary>
        /// Evaluates criteria on a JSON token.
        /// </summary>
        /// <param name="jsonDocument">The JSON token.</param>
        /// <param name="criteria">The criteria.</param>
        /// <param name="options">The evaluation options.</param>
        /// <param name="specificationDefinition">The profile whose tables the InTable criteria use, or null.</param>
        /// <returns>One result per value selected by an enabled criterion.</returns>
        IEnumerable<JsonEvaluationResult> Evaluate(JToken jsonDocument, IEnumerable<JsonEvaluationCriterion> criteria, JsonEvaluationOptions options, SpecificationDefinition specificationDefinition);
    }
}
