/*
 * Declares the view contract for the data-distribution fields control: the view raises drop, add,
 * check-all and delete-all events and exposes the fields model that the presenter reads and
 * replaces.
 */
using System;

using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IDataDistributionFieldsControlView : IBaseView
    {
        event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        event EventHandler<EventArgs> AddField_Clicked;
        event EventHandler<CheckAllClickedEventArgs> CheckAllFields_Clicked;
        event EventHandler<EventArgs> DeleteAllFields_Clicked;

        DataDistributionFieldsModel DataDistributionFields { get; set; }
    }
}
