namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Settings of an Iguana "From Translator" channel source: the Lua code of its main module.
    /// </summary>
    public class ChannelSourceFromTranslator
    {
        public string MainContent { get; set; }
    }
}
