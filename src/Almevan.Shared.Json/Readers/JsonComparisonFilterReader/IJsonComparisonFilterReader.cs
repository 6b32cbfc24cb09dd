namespace Almevan.Shared.Json.Readers.JsonComparisonFilterReader
{
    using Almevan.Shared.Json.Entities;
    using System.Xml;

    /// <summary>
    /// Reads a <see cref="JsonComparisonFilter"/> written in one version of the format.
    /// </summary>
    public interface IJsonComparisonFilterReader
    {
        /// <summary>
        /// Reads the filter at the reader's current element.
        /// </summary>
        /// <param name="reader">The XML reader.</param>
        /// <returns>The filter read.</returns>
        JsonComparisonFilter ReadJsonComparisonFilter(XmlReader reader);
    }
}
