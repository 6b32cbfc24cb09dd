/*
 * Dialog view that holds a read/write description string, reports quitting through
 * QuitClickedEventArgs, and hosts a check-list validation control whose presenter it returns.
 */
using System;

using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface ICheckListValidationDialogView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<Almevan.Shared.UI.Presentation.QuitClickedEventArgs> Quit_Clicked;

        #endregion

        #region Properties

        string Description { get; set; }


        #endregion

        #region Methods

        CheckListValidationControlPresenter ShowCheckListValidationControl();

        #endregion
    }
}
