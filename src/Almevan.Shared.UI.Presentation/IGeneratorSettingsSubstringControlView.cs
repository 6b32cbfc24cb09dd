/*
 * The substring generator settings control, with a property-change event, its settings model and
 * ResetBinding.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsSubstringControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsSubstringModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
