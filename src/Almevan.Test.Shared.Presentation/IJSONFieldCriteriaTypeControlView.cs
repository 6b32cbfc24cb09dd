/*
 * JSON field criteria type view that exposes its model through one read/write property, reports
 * property changes, and opens a task selection dialog on request.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IJSONFieldCriteriaTypeControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> JSONFieldCriteriaType_PropertyChanged;

        event EventHandler<EventArgs> BrowseTask_Clicked;

        #endregion

        #region Properties

        JSONFieldCriteriaTypeModel JSONFieldCriteriaType { get; set; }

        #endregion

        #region Methods

        SelectTaskPresenter ShowSelectTask(SelectTaskModel data);

        #endregion
    }
}
