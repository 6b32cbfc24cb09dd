/*
 * The table generator settings control, with edit-table, property-change, reset-sequence, browse
 * and refresh events and its settings model. It holds a table metadata list whose selection is
 * read-only, and ShowTableEditor returns the presenter of the table editor it opens.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Almevan.Shared.Table;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsTableControlView : IBaseView
    {
        event EventHandler<EventArgs> EditTable_Clicked;
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> ResetSequence_Clicked;
        event EventHandler<EventArgs> Browse_Clicked;
        event EventHandler<EventArgs> Refresh_Clicked;

        GeneratorSettingsTableModel GeneratorSettings { get; set; }
        List<TableMetadata> Tables { get; set; }
        TableMetadata SelectedTable { get; }

        TableEditorPresenter ShowTableEditor();
        void ResetBinding();
    }
}
