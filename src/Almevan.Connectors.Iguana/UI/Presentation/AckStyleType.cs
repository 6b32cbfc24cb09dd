namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Specifies how to acknowledge incoming messages
    /// </summary>
    public enum AckStyleType
    {
        Fast,
        Translator,
        /// <summary>
        /// Parse the incoming message when checking the acknowledgment, using the specified parser file, and exchange patient number fields between the message and any returned acknowledgment (if present.
        /// </summary>
        LegacyVMD,
    }
}
