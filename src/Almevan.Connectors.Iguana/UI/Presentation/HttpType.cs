/*
 * Same member names as FilterType, but the two enums never convert implicitly.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum HttpType
    {
        Translator,
        Legacy
    }
}
