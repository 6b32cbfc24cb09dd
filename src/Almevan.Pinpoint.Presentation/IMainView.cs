/*
 * Defines the main view contract, which raises an open-file event carrying ObjectEventArgs and
 * shows two child controls, returning a presenter for each.
 */
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Pinpoint.Presentation
{
    public interface IMainView : IBaseView
    {
        event System.EventHandler<ObjectEventArgs> OpenFile_Clicked;

        SearchAndFilterControlPresenter ShowSearchAndFilterControl();

        AlmevanServerStatusControlPresenter ShowAlmevanServerStatus();


    }
}
