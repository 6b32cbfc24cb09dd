/*
 * Declares what a data filter panel view exposes to DataFilterControlPresenter: the filter model
 * and the basic or advanced mode it shows, and events for grid changes, action requests,
 * search-settings drops, and adding, checking, deleting one or deleting all filters.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IDataFilterControlView : IBaseView
    {
        event System.EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        event System.EventHandler<ListChangedEventArgs> DataFilters_Changed;
        event System.EventHandler<GridViewActionsNeededEventArgs> DataFilters_Actions_Needed;

        event System.EventHandler<System.EventArgs> AddDataFilter_Clicked;
        event System.EventHandler<CheckAllClickedEventArgs> CheckAllDataFilters_Clicked;
        event System.EventHandler<ObjectEventArgs> DeleteDataFilter_Clicked;
        event System.EventHandler<System.EventArgs> DeleteAllDataFilters_Clicked;

        DataFilterModel DataFilter { get; set; }
        BasicAdvancedMode Mode { get; set; }
    }
}
