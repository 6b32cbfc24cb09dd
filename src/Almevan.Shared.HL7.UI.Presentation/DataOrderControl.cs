/*
 * Declares the view contract the data order presenter drives: events the panel raises for
 * drag-drop, list changes and button clicks, plus the model it displays.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IDataOrderControlView : IBaseView
    {
        event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        event EventHandler<ListChangedEventArgs> DataOrders_Changed;
        
        event EventHandler<EventArgs> AddDataOrder_Clicked;
        event EventHandler<CheckAllClickedEventArgs> CheckAllDataOrders_Clicked;
        event EventHandler<ObjectEventArgs> DeleteDataOrder_Clicked;
        event EventHandler<EventArgs> DeleteAllDataOrders_Clicked;

        /// <summary>
        /// The presenter assigns a new model here on registration and reads its Entries and
        /// SegmentNames for every action.
        /// </summary>
        DataOrderModel DataOrder { get; set; }
    }
}
