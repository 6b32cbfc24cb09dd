/*
 * View contract whose only member is the rule builder rule model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IRuleBuilderControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        RuleRuleBuilderModel Rule { get; set; }
    }
}
