/*
 * Data-set criteria type view whose model is read and written through one property. Column and
 * table name lists are pushed in through set-only properties, and a task browse click can lead to
 * a task selection dialog.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Test.Shared.Presentation
{
    public interface IDataSetCriteriaTypeControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> DataSetCriteriaType_PropertyChanged;

        event EventHandler<EventArgs> BrowseTask_Clicked;

        #endregion

        #region Properties

        DataSetCriteriaTypeModel DataSetCriteriaType { get; set; }

        List<string> Columns { set; }

        List<string> Tables { set; }

        #endregion

        #region Methods

        SelectTaskPresenter ShowSelectTask(SelectTaskModel data);

        #endregion
    }
}
