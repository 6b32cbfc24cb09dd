namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Members group and segment are lowercase, and ToString and case-sensitive Enum.Parse use that
    /// casing.
    /// </summary>
    public enum MessageGrammarType
    {
        group,
        segment
    }
}
