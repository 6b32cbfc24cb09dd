namespace Almevan.Shared.Json.Services
{
    using Almevan.Shared.Json.Entities;
    using Newtonsoft.Json.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Compares two JSON documents.
    /// </summary>
    public interface IJsonComparisonService
    {
        /// <summary>
        /// Compares two JSON texts.
        /// </summary>
        /// <param name="baseJson">The base (expected) document.</param>
        /// <param name="compareToJson">The document compared to it.</param>
        /// <param name="options">The comparison options (its filter), or null.</param>
        /// <returns>The differences.</returns>
        IEnumerable<IJsonDifference> Compare(string baseJson, string compareToJson, JsonComparisonOptions options = null);

        /// <summary>
        /// Compares two JSON tokens.
        /// </summary>
        /// <param name="baseToken">The base (expected) token.</param>
        /// <param name="compareToToken">The token compared to it.</param>
        /// <param name="options">The comparison options (its filter), or null.</param>
        /// <returns>The differences.</returns>
        IEnumerable<IJsonDifference> Compare(JToken baseToken, JToken compareToToken, JsonComparisonOptions options = null);
    }
}
