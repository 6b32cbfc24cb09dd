/*
 * The custom template editor's contract covers a template's custom controls, custom columns,
 * column possible values and column table values. Each of the first three lists raises
 * data-changed, entry-changed, selection-changed and delete-all events. The table values raise
 * only a value-changed event. Template actions such as new, rename, copy, delete, OK and cancel
 * arrive as click events. Write-only enabled flags let the listener grey out the rename, copy and
 * delete buttons.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface ICustomTemplateEditorView : IBaseView
    {
        event EventHandler<EventArgs> CustomControls_DataChanged;
        /// <summary>
        /// Custom controls are the only list here with an entry DataChanging event in addition to
        /// DataChanged.
        /// </summary>
        event EventHandler<DataChangingEventArgs> CustomControls_Entry_DataChanging;
        event EventHandler<DataChangedEventArgs> CustomControls_Entry_DataChanged;
        event EventHandler<EventArgs> CustomColumns_DataChanged;
        event EventHandler<DataChangedEventArgs> CustomColumns_Entry_DataChanged;
        event EventHandler<EventArgs> CustomColumnsPossibleValues_DataChanged;
        event EventHandler<DataChangedEventArgs> CustomColumnsPossibleValues_Entry_DataChanged;
        event EventHandler<EventArgs> CustomColumnsTableValues_ValueChanged;

        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> Rename_Clicked;
        event EventHandler<EventArgs> Copy_Clicked;
        event EventHandler<EventArgs> Delete_Clicked;
        event EventHandler<EventArgs> Templates_SelectedIndexChanged;

        event EventHandler<EventArgs> TabCustomControls_SelectedIndexChanged;
        /// <summary>
        /// These three selection events carry RowSelectionChangedEventArgs. The tab and template
        /// selection events above carry plain EventArgs.
        /// </summary>
        event EventHandler<RowSelectionChangedEventArgs> CustomControls_SelectedIndexChanged;
        event EventHandler<RowSelectionChangedEventArgs> CustomColumns_SelectedIndexChanged;
        event EventHandler<RowSelectionChangedEventArgs> CustomColumnsPossibleValues_SelectedIndexChanged;

        event EventHandler<EventArgs> CustomControls_DeleteAllClicked;
        event EventHandler<EventArgs> CustomColumns_DeleteAllClicked;
        event EventHandler<EventArgs> CustomColumnsPossibleValues_DeleteAllClicked;
        event EventHandler<EventArgs> CustomControls_AddClicked;

        #region Properties

        CustomTemplateModel CustomTemplate { get; set; }

        /// <summary>
        /// These flags are write-only: the view can be told to enable or disable a button, but that
        /// state cannot be read back.
        /// </summary>
        bool RenameEnabled { set; }
        bool CopyEnabled { set; }
        bool DeleteEnabled { set; }

        bool CustomControlsEnabled { get; set; }

        bool CustomControlDetailEnabled { get; set; }
        bool SubCustomControlDetailEnabled { get; set; }
        bool CustomColumnPossibleValuesEnabled { get; set; }

        bool CustomColumnTableValuesEnabled { get; set; }

        string CustomControlDetailTitle { get; set; }
        string SubCustomControlDetailTitle { get; set; }

        List<CustomTemplate> CustomTemplates { get; set; }
        /// <summary>
        /// This is a position in CustomTemplates, for example 0 for its first entry.
        /// </summary>
        int SelectedCustomTemplateIndex { get; set; }
        PossibleCustomControlType SelectedCustomControlType { get; set; }

        CustomControlTemplateModel CustomControls { get; set; }
        /// <summary>
        /// The Selected properties for the three lists are read-only, so a selection cannot be set
        /// through this interface.
        /// </summary>
        CustomControlTemplateEntryModel SelectedCustomControl { get; }

        CustomColumnTemplateModel CustomColumns { get; set; }
        CustomColumnTemplateEntryModel SelectedCustomColumn { get; }

        CustomColumnTemplatePossibleValueModel CustomColumnPossibleValues { get; set; }
        CustomColumnTemplatePossibleValueEntryModel SelectedCustomColumnPossibleValue { get; }

        /// <summary>
        /// A list of string key/value pairs. SelectedCustomColumnTableValues holds one selection as
        /// a string.
        /// </summary>
        List<KeyValuePair<string, string>> CustomColumnTableValues { get; set; }
        string SelectedCustomColumnTableValues { get; set; }

        #endregion

        /// <summary>
        /// Both of these are write-only display settings.
        /// </summary>
        bool TemplatesVisible { set; }
        string Title { set; }

        void InitializeDisplay();
        void CloseCustomTemplateEditor();
        void ShowCustomControlTypes(List<PossibleCustomControlType> allCustomControlTypes);
        /// <summary>
        /// Returns the presenter of the naming dialog that this call opens.
        /// </summary>
        NameCustomTemplatePresenter ShowNameCustomTemplate();
        /// <summary>
        /// rowIndex is the position of a single custom control row to refresh.
        /// </summary>
        void RefreshCustomControlRow(int rowIndex);
    }
}
