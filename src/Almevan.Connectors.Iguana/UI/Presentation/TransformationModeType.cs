namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Five transformation modes, with NoTransformation first, so it is the zero default.
    /// </summary>
    public enum TransformationModeType
    {
        NoTransformation,
        ScriptedTransformation,
        GraphicalTransformation,
        XmlToHl7,
        Hl7ToXml
    }
}
