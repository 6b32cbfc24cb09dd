/*
 * Seven source kinds for a channel; LLPListener is value 0, the default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FromChannelType
    {
        LLPListener,
        FromDatabase,
        FromFile,
        FromPlugin,
        FromHTTPS,
        FromChannel,
        FromTranslator
    }
}
