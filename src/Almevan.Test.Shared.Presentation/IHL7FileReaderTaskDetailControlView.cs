/*
 * HL7 file reader task view that exposes its model through one read/write property, reports
 * property changes, and raises separate browse events for a file name and for a directory.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IHL7FileReaderTaskDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> HL7FileReaderTaskDetail_PropertyChanged;

        event EventHandler<EventArgs> BrowseFilename_Clicked;
        event EventHandler<EventArgs> BrowseDirectory_Clicked;

        #endregion

        #region Properties

        HL7FileReaderTaskDetailModel HL7FileReaderTaskDetail { get; set; }

        #endregion
    }
}
