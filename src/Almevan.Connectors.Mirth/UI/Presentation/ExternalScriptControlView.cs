/*
 * View contract exposing both a rule and a step external script model, plus ScriptType, whose zero
 * default is Deploy.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IExternalScriptControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        RuleExternalScriptModel Rule { get; set; }

        StepExternalScriptModel Step { get; set; }
    }

    public enum ScriptType
    {
        Deploy,
        Shutdown,
        Preprocessor,
        Postprocessor
    }
}
