/*
 * View contract whose only member is the XSLT step model.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IXSLTStepControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        StepXSLTStepModel Step { get; set; }
    }
}
