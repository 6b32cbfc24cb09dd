/*
 * View contract for editing generator settings for unstructured data. The presenter assigns the
 * settings model and hears property changes and editor-button clicks. ResetBinding refreshes the
 * display, and two Show methods open child editors and return their presenters.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsUnstructuredDataControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> VariableFilterPatternEditor_Clicked;
        event EventHandler<EventArgs> DateTimeFormatEditor_Clicked;

        GeneratorSettingsUnstructuredDataModel GeneratorSettings { get; set; }

        void ResetBinding();

        VariableFilterPatternEditorControlPresenter ShowVariableFilterPatternEditor(VariableFilterPatternEditorModel data);

        DateTimeFormatEditorControlPresenter ShowDateTimeFormatEditor();
    }
}
