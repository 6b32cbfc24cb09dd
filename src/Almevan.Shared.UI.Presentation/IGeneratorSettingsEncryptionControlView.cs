/*
 * The encryption generator settings control, with a property-change event, its settings model and
 * a ResetBinding call.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsEncryptionControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsEncryptionModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
