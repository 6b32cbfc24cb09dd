/*
 * The environment variable generator settings control, with property changes, delete-all values as
 * a plain EventHandler, and deletion of one value passed as an object, around its settings model.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsEnvironmentVariableControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler GeneratorSettings_DeleteAllEnvironmentValues_Clicked;
        event EventHandler<ObjectEventArgs> GeneratorSettings_DeleteEnvironmentValue_Clicked;

        GeneratorSettingsEnvironmentVariableModel GeneratorSettings { get; set; }
    }
}
