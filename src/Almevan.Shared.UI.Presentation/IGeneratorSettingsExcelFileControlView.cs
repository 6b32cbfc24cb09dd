/*
 * The Excel file generator settings control, with property-change, browse, reset-sequence and
 * refresh events and a base Excel settings model. It also receives updates to its worksheet list
 * and to its column id list, given as string-to-int pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsExcelFileControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> Browse_Clicked;
        event EventHandler<EventArgs> ResetSequence_Clicked;
        event EventHandler<EventArgs> Refresh_Clicked;

        BaseGeneratorSettingsExcelModel GeneratorSettings { get; set; }

        void UpdateWorksheetList(List<string> worksheets);
        void UpdateColumnIdLists(List<KeyValuePair<string, int>> columns);

        void ResetBinding();
    }
}
