/*
 * Main view contract: each Show method displays one panel and returns the presenter that now
 * drives it.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Test.Presentation
{
    public interface IMainView : IBaseView
    {
        #region Methods

        ScenarioEditorControlPresenter ShowScenarioEditor();

        AlmevanServerStatusControlPresenter ShowAlmevanServerStatus();

        #endregion
    }
}
