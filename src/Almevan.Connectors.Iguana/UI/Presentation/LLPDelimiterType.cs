namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Normal or Custom delimiter, with Normal, as value 0, the default.
    /// </summary>
    public enum LLPDelimiterType
    {
        Normal,
        Custom
    }
}
