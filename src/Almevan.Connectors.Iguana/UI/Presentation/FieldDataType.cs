/*
 * Field data kinds String, DateTime, Double and Composite; String is the zero default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FieldDataType
    {
        String,
        DateTime,
        Double,
        Composite
    }
}
