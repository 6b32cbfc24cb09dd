/*
 * View contract exposing both a rule and a step JavaScript model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IJavascriptControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        RuleJavaScriptModel Rule { get; set; }

        StepJavaScriptModel Step { get; set; }
    }
}
