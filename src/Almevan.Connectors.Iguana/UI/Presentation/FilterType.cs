/*
 * Translator or Legacy, with Translator, as value 0, the default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FilterType
    {
        Translator,
        Legacy
    }
}
