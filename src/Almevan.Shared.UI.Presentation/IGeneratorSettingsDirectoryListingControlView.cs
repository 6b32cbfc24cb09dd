/*
 * The directory listing generator settings control, with property-change and browse-directory
 * events, its settings model, and a ResetBinding call.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IGeneratorSettingsDirectoryListingControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<EventArgs> BrowseDirectory_Clicked;

        GeneratorSettingsDirectoryListingModel GeneratorSettings { get; set; }

        void ResetBinding();
    }
}
