/*
 * Main view contract that shows the HL7 message player control and returns its presenter.
 */
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;

namespace Almevan.MessagePlayer.Presentation
{
    public interface IMainView : IBaseView
    {
        HL7MessagePlayerControlPresenter ShowHL7MessagePlayerControl();
    }
}
