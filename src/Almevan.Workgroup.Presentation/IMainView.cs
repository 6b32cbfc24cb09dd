using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Workgroup.Presentation
{
    /// <summary>
    /// Defines a main view
    /// </summary>
    public interface IMainView : IBaseView
    {
        /// <summary>
        /// This event is raised when the user wants to quit the application.
        /// </summary>
        event EventHandler<EventArgs> Quit_Clicked;

        /// <summary>
        /// Event raised when the view received an argument in the command line.
        /// </summary>
        event EventHandler<ArgumentsReceivedEventArgs> Arguments_Received;

        /// <summary>
        /// Show the Document Library and Interface Composite control
        /// </summary>
        DocumentLibraryAndInterfaceViewControlPresenter ShowDocumentLibraryAndInterfaceViewControl();

        /// <summary>
        /// Show the AlmevanServerStatusControl
        /// </summary>
        AlmevanServerStatusControlPresenter ShowAlmevanServerStatus();

        /// <summary>
        /// Close the whole workgroup.
        /// </summary>
        void CloseWorkgroup();

        /// <summary>
        /// Show the options view.
        /// </summary>
        void ShowOptions();
    }
}
