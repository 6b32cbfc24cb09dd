/*
 * The keep-original generator settings control, with a property-change event, its settings model
 * and a ResetBinding call.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsKeepOriginalControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsKeepOriginalModel GeneratorSettings {get; set; }

        void ResetBinding();
    }
}
