namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Seven destination kinds, with ToTranslator as value 0 and the default.
    /// </summary>
    public enum ToChannelType
    {
        ToTranslator,
        ToDatabase,
        LLPClient,
        ToFile,
        ToPlugin,
        ToHTTPS,
        ToChannel
    }
}
