namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log data element view.
    /// </summary>
    public interface ILogDataElementControlView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user drops a library document in the de-identification settings.
        /// </summary>
        event EventHandler<LibraryDragDropEventArgs> DeIdentificationSettings_DragDrop;

        /// <summary>
        /// Occurs when user clicks on the add button for the field action grid.
        /// </summary>
        event EventHandler<EventArgs> Field_Add_Clicked;

        /// <summary>
        /// Occurs when the data changed.
        /// </summary>
        event EventHandler<EventArgs> Field_Data_Changed;

        /// <summary>
        /// Occurs when the user clicks to check or uncheck all field action.
        /// </summary>
        event EventHandler<CheckAllClickedEventArgs> Field_CheckAll_Clicked;

        /// <summary>
        /// Occurs when the user clicks to delete a field action.
        /// </summary>
        event EventHandler<ObjectEventArgs> Field_Delete_Clicked;

        /// <summary>
        /// Occurs when the user clicks the delete all field action button.
        /// </summary>
        event EventHandler<EventArgs> Field_DeleteAll_Clicked;

        /// <summary>
        /// Occurs when the data changed.
        /// </summary>
        event EventHandler<EventArgs> DataType_Data_Changed;

        /// <summary>
        /// Occurs when the user clicks to check or uncheck all data type action.
        /// </summary>
        event EventHandler<CheckAllClickedEventArgs> DataType_CheckAll_Clicked;

        /// <summary>
        /// Occurs when the user clicks the delete all data type actions button.
        /// </summary>
        event EventHandler<EventArgs> DataType_DeleteAll_Clicked;

        /// <summary>
        /// Occurs when the user clicks to delete a data type field action.
        /// </summary>
        event EventHandler<ObjectEventArgs> DataType_Delete_Clicked;

        /// <summary>
        /// Occurs when the selected tab changed in the de-identification settings.
        /// </summary>
        event EventHandler<EventArgs> TabDeIdentificationSettings_SelectionChanged;

        /// <summary>
        /// Occurs when the user clicks on preview.
        /// </summary>
        event EventHandler<EventArgs> Preview_Clicked;

        /// <summary>
        /// Occurs when the user clicks on de-identify.
        /// </summary>
        event EventHandler<EventArgs> DeIdentify_Clicked;

        /// <summary>
        /// Occurs when a new cell was selected in the grid.
        /// </summary>
        event EventHandler<RowSelectionChangedEventArgs> Field_SelectionChanged;

        /// <summary>
        /// Occurs when a new cell was selected in the grid.
        /// </summary>
        event EventHandler<RowSelectionChangedEventArgs> DataType_SelectionChanged;

        /// <summary>
        /// Occurs during actions.
        /// </summary>
        event EventHandler<GridViewActionsNeededEventArgs> Field_Actions_Needed;

        /// <summary>
        /// Occurs during actions.
        /// </summary>
        event EventHandler<GridViewActionsNeededEventArgs> DataType_Actions_Needed;

        /// <summary>
        /// Occurs when user cancels the HL7 message de-identifier loading operation.
        /// </summary>
        event EventHandler<EventArgs> HL7MessageDeIdentifier_LoadingCancel_Clicked;

        /// <summary>
        /// Occurs when user sets the reference profile.
        /// </summary>
        event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets a value indicating whether the preview is enabled.
        /// </summary>
        bool PreviewEnabled { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the de-identify button is enabled.
        /// </summary>
        bool DeIdentifyEnabled { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the de-identify button is visible.
        /// </summary>
        bool DeIdentifyVisible { set; }

        /// <summary>
        /// Gets or sets the currently used <see cref="DeIdentificationSettingsModel"/>.
        /// </summary>
        DeIdentificationSettingsModel DeIdentificationSettings { get; set; }

        /// <summary>
        /// Gets or sets the available string identifying the segment.
        /// </summary>
        List<string> SegmentList { get; set; }

        /// <summary>
        /// Gets or sets the current displayed types of elements.
        /// </summary>
        List<string> DataTypeList { get; set; }

        /// <summary>
        /// Gets or sets the selected tab of the <see cref="LogDataElementControlView"/>.
        /// </summary>
        TabDeIdentificationSettings SelectedTabDeIdentificationSettings { get; set; }

        /// <summary>
        /// Gets or sets the selected de-identification field action.
        /// </summary>
        DeIdentificationFieldModel SelectedField { get; set; }

        /// <summary>
        /// Gets or sets the selected data type action.
        /// </summary>
        DeIdentificationDataTypeModel SelectedDataType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the reference profile needed is visible.
        /// </summary>
        bool ReferenceProfileNeededVisible { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Refreshes the displays of the Field and DataType element lists
        /// with the correct displayable fields and data types.
        /// </summary>
        void UpdateDisplayedElements();

        /// <summary>
        /// Selects the first element.
        /// </summary>
        void SelectFirstElement();

        /// <summary>
        /// Brings up the generator settings control for HL7.
        /// </summary>
        /// <returns>Presenter of the HL7 generator settings.</returns>
        GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl();

        /// <summary>
        /// Hides the generator settings control.
        /// </summary>
        void HideGeneratorSettingsControl();

        /// <summary>
        /// Brings up the splitted results file.
        /// </summary>
        /// <param name="data">Data shared with the splitted results file.</param>
        /// <returns>Presenter of the splitted results file.</returns>
        SplittedResultsFilePresenter ShowSaveResult(SplittedResultsFileModel data);

        #endregion Method
    }
}
