/*
 * Task selection dialog bound to a SelectTaskModel. It reports property and task selection changes
 * and raises OK and cancel, the consumer enables OK through a set-only flag, and CloseSelectTask
 * closes it.
 */
using System;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
    public interface ISelectTaskView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> SelectTaskData_PropertyChanged;

        event EventHandler<ObjectEventArgs> Task_SelectionChanged;

        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        #endregion

        #region Properties

        SelectTaskModel SelectTaskData { get; set; }

        bool OkEnabled { set; }

        #endregion

        #region Methods

        void CloseSelectTask();

        #endregion
    }
}
