/*
 * The boolean generator settings control, with property-change and reset-sequence events, its
 * settings model, and a ResetBinding call.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsBooleanControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> ResetSequence_Clicked;

        GeneratorSettingsBooleanModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
