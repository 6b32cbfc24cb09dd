/*
 * Command-line task detail view whose model is read and written through one property. It raises
 * data-change, browse and text-selection action events, and opens generator and criteria editors,
 * returning their presenters.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface ICommandLineTaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        /// <summary>
        /// Despite the DataChanged name, this carries PropertyChangedEventArgs, so a handler can
        /// see which property changed.
        /// </summary>
        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> CommandLineTaskDetail_DataChanged;

        event EventHandler<EventArgs> Browse_Clicked;
        event EventHandler<Almevan.Shared.UI.Presentation.TextSelectionActionsNeededEventArgs> Actions_Needed;
        event EventHandler<EventArgs> BrowseLogsFilePath_Clicked;

        #endregion

        #region Properties

        CommandLineTaskDetailModel CommandLineTaskDetail { get; set; }

        #endregion

        #region Methods

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        #endregion
    }
}
