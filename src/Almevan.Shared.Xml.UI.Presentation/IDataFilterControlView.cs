/*
 * Declares the view for editing data filters against a specification definition. The view raises
 * drag-drop, change, add, check-all and delete events, and a presenter reads and sets the filter
 * model, the selected entry and the basic or advanced mode through its properties.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IDataFilterControlView : IBaseView {
        event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;
        event EventHandler<EventArgs> DataFilters_Changed;

        event EventHandler<GridViewActionsNeededEventArgs> DataFilters_Actions_Needed;

        event EventHandler<EventArgs> AddDataFilter_Clicked;

        event EventHandler<ObjectEventArgs> CheckAllDataFilters_Clicked;
        event EventHandler<ObjectEventArgs> DeleteDataFilter_Clicked;
        event EventHandler<EventArgs> DeleteAllDataFilters_Clicked;

        #region Getter/Setter Methods
        SpecificationDefinitionXml SpecificationDefinition { get; set; }

        DataFilterModel DataFilter { get; set; }

        DataFilterEntryModel SelectedDataFilter { get; set; }

        Boolean AdvancedMode { get; set; }
        #endregion
    }
}
