namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Normal, Error or Debug, where declaration order sets values 0 to 2.
    /// </summary>
    public enum LoggingLevelType
    {
        Normal,
        Error,
        Debug
    }
}
