/*
 * SQL query task detail view that exposes its model and reports property changes and log-path
 * browse clicks. It hosts an SQL query control and opens generator and criteria editors, returning
 * each presenter.
 */
using System;

using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    public interface ISQLQueryTaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> SQLQueryTaskDetail_PropertyChanged;

        event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;
        #endregion

        #region Properties
        SQLQueryTaskDetailModel SQLQueryTaskDetail { get; set; }



        #endregion

        #region Methods

        Almevan.Shared.UI.Presentation.SQLQueryControlPresenter ShowSQLQueryControl();

        GeneratorsDetailPresenter ShowGeneratorsDetail (GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        #endregion
    }
}
