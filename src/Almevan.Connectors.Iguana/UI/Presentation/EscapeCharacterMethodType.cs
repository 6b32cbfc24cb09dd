/*
 * Two escape-character choices, Automatically (value 0, the default) or Specific.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum EscapeCharacterMethodType
    {
        Automatically,
        Specific
    }
}
