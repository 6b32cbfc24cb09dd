/*
 * The generator settings panel raises events for basic and advanced mode, showing preprocessors,
 * editing a precondition (which can be cancelled) and removing one. It also raises events for
 * selecting a generator, adding one, removing one by index and an index change. Variables are
 * supplied as names and chosen by index or by object. The write-only Example and ExampleVisible
 * properties set the example text and whether it is shown. It hosts type-specific settings
 * controls, such as date-time, table, SQL query and numeric, each shown by its own method that
 * returns its presenter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsControlView : IBaseView
    {
        event EventHandler<EventArgs> BasicMode_Clicked;
        event EventHandler<EventArgs> AdvancedMode_Clicked;
        event EventHandler<EventArgs> ShowPreprocessors_Clicked;
        /// <summary>
        /// CancelEventArgs lets a handler set Cancel to call off the precondition edit.
        /// </summary>
        event EventHandler<CancelEventArgs> EditPrecondition_Clicked;
        event EventHandler<EventArgs> RemovePrecondition_Clicked;

        event EventHandler<EventArgs> Generator_SelectionChanged;
        event EventHandler<EventArgs> Generator_Add_Clicked;
        /// <summary>
        /// IndexEventArgs carries the position of the generator to remove. The next event carries
        /// IndexChangedEventArgs for an index change.
        /// </summary>
        event EventHandler<IndexEventArgs> Generator_Remove_Clicked;
        event EventHandler<IndexChangedEventArgs> Generator_Index_Changed;

        /// <summary>
        /// ObjectEventArgs passes the selected type as an object, so the listener must cast it.
        /// </summary>
        event EventHandler<ObjectEventArgs> Type_SelectionChanged;

        event EventHandler<EventArgs> Format_Changed;

        List<VariableType> VariableTypes { get; set; }
        GeneratorModel Generator { get; set; }
        Variable SelectedVariable { get; set; }
        /// <summary>
        /// The list of variable names is write-only; the selection is read back through
        /// SelectedVariableIndex or SelectedVariable instead.
        /// </summary>
        List<string> Variables { set; }
        int SelectedVariableIndex { get; set; }
        BasicAdvancedMode GeneratorSettingMode { get; set; }
        string Example { set; }
        bool ExampleVisible { set; }
        /// <summary>
        /// Unlike Example and ExampleVisible, the precondition and preprocessor button settings
        /// here can be both read and set.
        /// </summary>
        bool PreconditionButtonsVisible { get; set; }
        string ButtonEditPreconditionText { get; set; }
        string ButtonShowPreprocessorsText { get; set; }
        bool ButtonRemovePreconditionVisible { get; set; }

        /// <summary>
        /// These methods take only a name, while SetVariablePreviews takes a list of preview
        /// strings.
        /// </summary>
        void AddVariable(string name);
        void EditVariableName(string name);
        void SetVariablePreviews(List<string> previews);
        void ShowEmptyGeneratorSettings();

        JavascriptDebuggerControlPresenter ShowJavascriptDebuggerControl();
        GeneratorPreprocessorEditorPresenter ShowGeneratorPreprocessorEditor(GeneratorModel data);

        /// <summary>
        /// Each of these calls returns the presenter of the settings control it shows, giving the
        /// caller a handle on that control.
        /// </summary>
        GeneratorSettingsDateTimeControlPresenter ShowGeneratorSettingsDateTime();
        GeneratorSettingsTableControlPresenter ShowGeneratorSettingsTable();
        GeneratorSettingsSQLQueryControlPresenter ShowGeneratorSettingsSQLQuery();
        GeneratorSettingsNumericControlPresenter ShowGeneratorSettingsNumeric();
        GeneratorSettingsStringControlPresenter ShowGeneratorSettingsString();
        GeneratorSettingsStaticControlPresenter ShowGeneratorSettingsStatic();
        GeneratorSettingsLoremIpsumControlPresenter ShowGeneratorSettingsLoremIpsum();
        GeneratorSettingsBooleanControlPresenter ShowGeneratorSettingsBoolean();
        GeneratorSettingsTextFileControlPresenter ShowGeneratorSettingsTextFile();
        GeneratorSettingsExcelFileControlPresenter ShowGeneratorSettingsExcelFile();
        GeneratorSettingsSubstringControlPresenter ShowGeneratorSettingsSubstring();
        GeneratorSettingsEncryptionControlPresenter ShowGeneratorSettingsEncryption();
        GeneratorSettingsHL7FieldControlPresenter ShowGeneratorSettingsHL7Field();
        GeneratorSettingsUnstructuredDataControlPresenter ShowGeneratorSettingsUnstructuredData();
        GeneratorSettingsKeepOriginalControlPresenter ShowGeneratorSettingsKeepOriginal();
        GeneratorSettingsDirectoryListingControlPresenter ShowGeneratorSettingsDirectoryListing();
        GeneratorSettingsEnvironmentVariableControlPresenter ShowGeneratorSettingsEnvironmentVariable();
        VariablePreviewControlPresenter ShowVariablePreview();
    }
}
