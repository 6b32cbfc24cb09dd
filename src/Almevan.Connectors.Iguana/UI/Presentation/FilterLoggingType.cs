/*
 * Two choices, After then Before, so After is the zero default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FilterLoggingType
    {
        After,
        Before
    }
}
