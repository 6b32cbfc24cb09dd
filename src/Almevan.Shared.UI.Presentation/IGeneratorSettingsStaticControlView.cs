/*
 * The static generator settings control, with a property-change event, its settings model and
 * ResetBinding.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsStaticControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsStaticModel GeneratorSettings {get; set; }

        void ResetBinding();
    }
}
