namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Four tabs in declaration order, with Summary, as value 0, the default.
    /// </summary>
    public enum TabChannelSection
    {
        Summary,
        Source,
        Filter,
        Destination
    }
}
