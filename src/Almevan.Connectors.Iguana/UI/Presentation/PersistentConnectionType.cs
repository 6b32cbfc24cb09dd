namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Yes comes first, then two disconnect modes, so Yes is the zero default.
    /// </summary>
    public enum PersistentConnectionType
    {
        Yes,
        NoDisconnectImmediately,
        NoDisconnectTimeout
    }
}
