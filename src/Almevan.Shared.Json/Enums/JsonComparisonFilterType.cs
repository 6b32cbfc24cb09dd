namespace Almevan.Shared.Json.Enums
{
    /// <summary>
    /// How the JSON paths of a <see cref="Entities.JsonComparisonFilter"/> select the differences kept.
    /// </summary>
    public enum JsonComparisonFilterType
    {
        /// <summary>
        /// Differences under the filter's paths are left out.
        /// </summary>
        Exclude,

        /// <summary>
        /// Only the differences under the filter's paths are kept.
        /// </summary>
        Include
    }
}
