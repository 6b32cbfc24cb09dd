/*
 * The SQL query generator settings control, with property-change and reset-sequence events, its
 * settings model, ResetBinding, and a hosted SQL query control whose presenter it returns.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsSQLQueryControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> ResetSequence_Clicked;

        GeneratorSettingsSQLQueryModel GeneratorSettings { get; set; }

        SQLQueryControlPresenter ShowSQLQueryControl();

        void ResetBinding();
    }
}
