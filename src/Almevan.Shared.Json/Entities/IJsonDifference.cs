namespace Almevan.Shared.Json.Entities
{
    /// <summary>
    /// A difference found between two JSON documents.
    /// </summary>
    public interface IJsonDifference
    {
        /// <summary>
        /// Gets the JSON path of the difference.
        /// </summary>
        string Path { get; }

        /// <summary>
        /// Gets the kind of difference, as shown to the user.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the description of the difference.
        /// </summary>
        string Description { get; }
    }
}
