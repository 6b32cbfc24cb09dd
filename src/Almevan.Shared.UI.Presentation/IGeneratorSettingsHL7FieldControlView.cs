/*
 * The HL7 field generator settings control, with a property-change event, its settings model and
 * ResetBinding.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsHL7FieldControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        GeneratorSettingsHL7FieldModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
