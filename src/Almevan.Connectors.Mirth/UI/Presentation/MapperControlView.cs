/*
 * View contract whose only member is the mapper step model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IMapperControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        StepMapperModel Step { get; set; }
    }
}
