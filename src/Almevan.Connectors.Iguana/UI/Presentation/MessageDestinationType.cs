namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// SingleFile or SeparateFiles, with SingleFile as value 0 and the default.
    /// </summary>
    public enum MessageDestinationType
    {
        SingleFile,
        SeparateFiles
    }
}
