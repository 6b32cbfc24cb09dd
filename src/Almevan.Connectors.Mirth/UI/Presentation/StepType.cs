/*
 * Step kinds, where MessageBuilder is listed first and so is the zero default.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public enum StepType
    {
        MessageBuilder,
        Mapper,
        ExternalScript,
        XSLTStep,
        JavaScript
    }
}
