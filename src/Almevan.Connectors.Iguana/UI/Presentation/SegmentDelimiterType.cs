namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// CR, NL or CRNL, where CR is value 0 and the default.
    /// </summary>
    public enum SegmentDelimiterType
    {
        CR,
        NL,
        CRNL
    }
}
