/*
 * Execution detail view that exposes its model, reports row selection and grid action requests,
 * and shows or hides an execution request control and a validation detail control.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IExecutionDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events
        event EventHandler<Almevan.Shared.UI.Presentation.RowSelectionChangedEventArgs> Executions_SelectionChanged;

        event EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs> Actions_Needed;
        #endregion

        #region Properties

        ExecutionDetailModel ExecutionDetail { get; set; }

        #endregion

        #region Methods

        void HideCurrentExecutionControl();

        /// <summary>
        /// Each of the three request Show methods returns a different presenter type, so the caller
        /// must know which format it asked for.
        /// </summary>
        Almevan.Shared.UI.Presentation.TextEditorControlPresenter ShowBasicExecutionRequestControl();


        Almevan.Shared.HL7.UI.Presentation.LogMessageListControlPresenter ShowER7ExecutionRequestControl();


        Almevan.Shared.Xml.UI.Presentation.MessageListControlPresenter ShowXMLExecutionRequestControl();

        void HideExecutionRequestControl();

        ValidationDetailControlPresenter ShowValidationDetailControl();

        void HideValidationDetailControl();

        #endregion
    }
}
