/*
 * Declares the view for de-identification settings, which shows two tabs, one for fields and one
 * for data types. Each tab raises its own add, check-all, delete, delete-all, selection and
 * action-request events, so a presenter can tell which list a request came from. The settings
 * model, the selected tab and the selected item of each list are read and set through properties.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IDeIdentificationSettingsControlView : IBaseView {
        event EventHandler<LibraryDragDropEventArgs> DeIdentificationSettings_DragDrop;
        event EventHandler<ListChangedEventArgs> DeIdentificationSettings_Changed;

        event EventHandler<EventArgs> SelectedDeIdentificationSettingsTab_Changed;

        event EventHandler<EventArgs> AddField_Clicked;

        event EventHandler<CheckAllClickedEventArgs> CheckAllFields_Clicked;
        event EventHandler<ObjectEventArgs> DeleteField_Clicked;
        event EventHandler<EventArgs> DeleteAllFields_Clicked;

        event EventHandler<ObjectEventArgs> Field_SelectionChanged;
        event EventHandler<GridViewActionsNeededEventArgs> FieldActions_Needed;
        event EventHandler<EventArgs> SetReferenceProfile_Clicked;

        event EventHandler<EventArgs> AddDataType_Clicked;

        event EventHandler<CheckAllClickedEventArgs> CheckAllDataTypes_Clicked;
        event EventHandler<ObjectEventArgs> DeleteDataType_Clicked;
        event EventHandler<EventArgs> DeleteAllDataTypes_Clicked;

        event EventHandler<ObjectEventArgs> DataType_SelectionChanged;        
        event EventHandler<GridViewActionsNeededEventArgs> DataTypeActions_Needed;
        
        #region Getter/Setter Methods
        DeIdentificationSettingsModel DeIdentificationSettings { get; set; }

        DeIdentificationSettingsTab SelectedDeIdentificationSettingsTab { get; set; }

        DeIdentificationFieldModel SelectedField { get; set; }

        DeIdentificationDataTypeModel SelectedDataType { get; set; }

        /// <summary>
        /// Write-only: the presenter can show or hide the generator settings but cannot read the
        /// current state back.
        /// </summary>
        Boolean GeneratorSettingsVisible { set; }

        SpecificationDefinitionXml SpecificationDefinition { get; set; }
        #endregion

        GeneratorSettingsXmlControlPresenter ShowGeneratorSettings();
    }

    public enum DeIdentificationSettingsTab {
        /// <summary>
        /// Field is 0 and DataType is 1, the values the selected-tab property carries.
        /// </summary>
        Field = 0,
        DataType = 1
    }
}
