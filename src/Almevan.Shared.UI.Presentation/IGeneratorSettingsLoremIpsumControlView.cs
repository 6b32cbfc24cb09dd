/*
 * The lorem ipsum generator settings control, with a property-change event, its settings model and
 * a ResetBinding call.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsLoremIpsumControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsLoremIpsumModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
