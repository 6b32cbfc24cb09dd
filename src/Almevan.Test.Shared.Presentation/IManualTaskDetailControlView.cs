/*
 * Manual task detail view that raises a data-change event and text-selection action requests,
 * exposes its model, and opens generator and criteria editors, returning their presenters.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IManualTaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> ManualTaskDetail_DataChanged;

        event EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs> Actions_Needed;
        ManualTaskDetailModel ManualTaskDetail { get; set; }

        #endregion

        #region Methods

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        #endregion
    }
}
