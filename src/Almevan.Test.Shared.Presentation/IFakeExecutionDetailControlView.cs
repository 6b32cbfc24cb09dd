/*
 * View bound to a FakeExecutionDetailModel through Data. It declares no events, opens JavaScript
 * editor, snippet manager, generator, criteria and network connection editors, returning their
 * presenters, and refreshes through UpdateDisplay.
 */
namespace Almevan.Test.Shared.Presentation
{
    public interface IFakeExecutionDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events
        #endregion
        #region Properties

        FakeExecutionDetailModel Data { get; set; }
        #endregion

        #region Methods
        Almevan.Shared.UI.Presentation.JavascriptEditorControlPresenter ShowJavascriptEditorControl();

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data);
        
        /// <summary>
        /// Returns the shared CriteriaEditorPresenter rather than TestCriteriaEditorPresenter, for
        /// the same TestCriteriaEditorModel input.
        /// </summary>
        Almevan.Shared.UI.Presentation.CriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);
        
        Almevan.Shared.UI.Presentation.NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);
        
        Almevan.Shared.UI.Presentation.JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl();

        void UpdateDisplay();

        #endregion
    }
}
