/*
 * The string generator settings control, with a property-change event, its settings model and
 * ResetBinding.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsStringControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsStringModel GeneratorSettings {get; set; }

        void ResetBinding();
    }
}
