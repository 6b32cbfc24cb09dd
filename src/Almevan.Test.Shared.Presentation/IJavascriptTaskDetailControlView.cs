/*
 * JavaScript task detail view that exposes its model and reports property changes. It opens
 * JavaScript editor, snippet manager, generator, criteria and network connection editors,
 * returning each presenter.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IJavascriptTaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> JavascriptTaskDetail_PropertyChanged;

        #endregion

        #region Properties

        JavascriptTaskDetailModel JavascriptTaskDetail { get; set; }

        #endregion

        #region Methods
        Almevan.Shared.UI.Presentation.JavascriptEditorControlPresenter ShowJavascriptEditorControl();

        /// <summary>
        /// Takes only the model, unlike the three-argument ShowGeneratorsDetail of the SQL query
        /// and manual task views.
        /// </summary>
        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data);

        Almevan.Shared.UI.Presentation.CriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        Almevan.Shared.UI.Presentation.NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        Almevan.Shared.UI.Presentation.JavascriptSnippetManagerControlPresenter ShowJavascriptSnippetManagerControl();

        #endregion
    }
}
