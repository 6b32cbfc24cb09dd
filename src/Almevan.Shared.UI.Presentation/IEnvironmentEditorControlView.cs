/*
 * An environment editor control. It raises events for setting changes, quit with
 * QuitClickedEventArgs, deleting one environment passed as an object, and deleting environments in
 * bulk. The editor model can be read and set.
 */
using System;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public interface IEnvironmentEditorControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        event EventHandler<QuitClickedEventArgs> Quit_Clicked;
        event EventHandler<ObjectEventArgs> DeleteEnvironment_Clicked;
        event EventHandler<EventArgs> DeleteEnvironments_Clicked;

        EnvironmentEditorControlModel EnvironmentEditor { get; set; }

        void CloseEnvironmentEditorControl();
    }
}
