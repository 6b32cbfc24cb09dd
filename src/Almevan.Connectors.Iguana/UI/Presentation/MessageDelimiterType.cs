namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// NL or None, with NL, as value 0, the enum default.
    /// </summary>
    public enum MessageDelimiterType
    {
        NL,
        None
    }
}
