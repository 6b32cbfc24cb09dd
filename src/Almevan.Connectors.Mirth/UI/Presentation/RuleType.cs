/*
 * Kinds of rule, where ExternalScript is listed first and so is the zero default.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public enum RuleType
    {
        ExternalScript,
        RuleBuilder,
        JavaScript
    }
}
