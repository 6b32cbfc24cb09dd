/*
 * The date-time generator settings control, with property-change and reset-sequence events, its
 * settings model, and InitializeDisplay and ResetBinding calls.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsDateTimeControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> ResetSequence_Clicked;

        GeneratorSettingsDateTimeModel GeneratorSettings { get; set; }

        void InitializeDisplay();
        void ResetBinding();
    }
}
