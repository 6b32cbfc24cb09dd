/*
 * Declares the message-generation rules view, which holds field and data-type generator grids on
 * two tabs. Each grid raises its own action, add, delete-all, selection and single-delete events,
 * and a generator settings panel is shown or hidden separately from the grids.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageGeneratorRulesControlView : IBaseView
    {
        event EventHandler<EventArgs> SelectedTab_Changed;
        event EventHandler<EventArgs> SetReferenceProfile_Clicked;
        event EventHandler<LibraryDragDropEventArgs> MessageGeneratorRules_DragDrop;
        event EventHandler<GridViewActionsNeededEventArgs> Fields_ActionNeeded;
        event EventHandler<EventArgs> Fields_AddClicked;
        event EventHandler<EventArgs> Fields_DeleteAllClicked;
        event EventHandler<RowSelectionChangedEventArgs> Fields_SelectionChanged;
        event EventHandler<ObjectEventArgs<FieldGeneratorModel>> Field_DeleteClicked;
        event EventHandler<GridViewActionsNeededEventArgs> DataTypes_ActionNeeded;
        event EventHandler<EventArgs> DataTypes_AddClicked;
        event EventHandler<EventArgs> DataTypes_DeleteAllClicked;
        event EventHandler<RowSelectionChangedEventArgs> DataTypes_SelectionChanged;
        event EventHandler<ObjectEventArgs<DataTypeGeneratorModel>> DataType_DeleteClicked;

        MessageGeneratorRulesModel MessageGeneratorRules { get; set; }
        TabMessageGenerationRules SelectedTab { get; set; }
        FieldGeneratorModel SelectedFieldGenerator { get; set; }
        DataTypeGeneratorModel SelectedDataTypeGenerator { get; set; }

        GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl();
        void HideGeneratorSettingsControl();

        void SetDataTypesControlAvailability(bool isDataTypeAvailable);
        void RefreshGrids();
    }

    /// <summary>
    /// Field is 0 and DataType is 1; TAB_FIELDS is an alias of Field, so a SelectedTab of
    /// TAB_FIELDS compares equal to Field and may print as either name.
    /// </summary>
    public enum TabMessageGenerationRules
    {
        Field,
        DataType,
        TAB_FIELDS = Field
    }
}
