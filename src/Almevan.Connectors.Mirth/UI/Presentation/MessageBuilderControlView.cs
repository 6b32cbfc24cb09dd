/*
 * View contract whose only member is the message builder step model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IMessageBuilderControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        StepMessageBuilderModel Step { get; set; }
    }
}
