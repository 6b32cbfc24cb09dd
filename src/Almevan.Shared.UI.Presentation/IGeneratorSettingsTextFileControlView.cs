/*
 * The text file generator settings control, with property-change, browse, reset-sequence and
 * refresh events, its settings model, and ResetBinding.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsTextFileControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> Browse_Clicked;
        event EventHandler<EventArgs> ResetSequence_Clicked;
        event EventHandler<EventArgs> Refresh_Clicked;

        GeneratorSettingsTextFileModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
