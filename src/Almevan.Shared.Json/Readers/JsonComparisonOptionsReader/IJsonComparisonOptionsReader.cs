namespace Almevan.Shared.Json.Readers.JsonComparisonOptionsReader
{
    using Almevan.Shared.Json.Entities;
    using System.Xml;

    /// <summary>
    /// Reads <see cref="JsonComparisonOptions"/> written in one version of the format.
    /// </summary>
    public interface IJsonComparisonOptionsReader
    {
        /// <summary>
        /// Reads the options at the reader's current element.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        /// <returns>The options read.</returns>
        JsonComparisonOptions ReadJsonComparisonOptions(XmlReader reader);
    }
}
