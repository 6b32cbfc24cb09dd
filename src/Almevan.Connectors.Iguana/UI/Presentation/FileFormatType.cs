/*
 * Four file format choices, with HL7 as value 0 and so the default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FileFormatType
    {
        HL7,
        X12,
        ArbitraryText,
        CustomHeader
    }
}
