/*
 * Declares the contract between the main application window and its presenter. The view raises
 * events for menu activation and each menu command, recent-file picks and received arguments, and
 * the presenter handles them. State flows back to the view only through setter-only members, which
 * enable menu items and supply the action and recent-file lists. The remaining methods let the
 * presenter close the window, show options, or display embedded controls whose presenters it
 * receives.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;

namespace Almevan.Conformance.Presentation
{
    public interface IMainView : IBaseView
    {

        event EventHandler<EventArgs> Menu_Activated;

        event EventHandler<EventArgs> OpenLibrary_Clicked;
        event EventHandler<EventArgs> Close_Clicked;
        event EventHandler<EventArgs> Quit_Clicked;
        event EventHandler<EventArgs> OpenReverseEngineering_Clicked;

        event EventHandler<EventArgs> ProfileEditorMenu_Opening;
        event EventHandler<EventArgs> OpenNewProfile_Clicked;
        event EventHandler<EventArgs> OpenExistingProfile_Clicked;
        /// <summary>
        /// Unlike the new and existing variants, the recent-file event carries an ObjectEventArgs
        /// payload.
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenRecentProfile_Clicked;

        event EventHandler<EventArgs> GapAnalysisMenu_Opening;
        event EventHandler<EventArgs> OpenNewGapAnalysis_Clicked;
        event EventHandler<EventArgs> OpenExistingGapAnalysis_Clicked;
        event EventHandler<ObjectEventArgs> OpenRecentGapAnalysis_Clicked;
        event EventHandler<EventArgs> OpenSynchronizer_Clicked;

        event EventHandler<EventArgs> OpenHL7MessageValidation_Clicked;
        event EventHandler<EventArgs> OpenPinpoint_Clicked;
        event EventHandler<EventArgs> ManageExtraContent_Clicked;
        event EventHandler<EventArgs> OpenOptions_Clicked;
        event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
        event EventHandler<EventArgs> OpenSendFeedback_Clicked;
        event EventHandler<EventArgs> CheckForUpdate_Clicked;
        event EventHandler<EventArgs> OpenAboutBox_Clicked;
        event EventHandler<MenuEntryEventArgs> MenuEntry_Clicked;

        event EventHandler<ArgumentsReceivedEventArgs> Arguments_Received;

        /// <summary>
        /// These flags are write-only, so the view keeps the enabled state and the presenter cannot
        /// read it back.
        /// </summary>
        bool CloseEnabled { set; }
        bool ReverseEngineeringEnabled { set; }
        bool GapAnalysisEnabled { set; }
        bool SynchronizeProfileEnabled { set; }
        bool MessageValidationEnabled { set; }
        bool OpenPinpointEnabled { set; }
        bool ManageExtraContentEnabled { set; }

        List<MenuEntry> MenuEntries_Actions { set; }
        List<String> ProfileEditorRecentFiles { set; }
        List<String> GapAnalysisRecentFiles { set; }

        void CloseConformance();
        void ShowOptions();
        /// <summary>
        /// Both Show methods return the presenter of the control they display, giving the caller a
        /// handle to drive it.
        /// </summary>
        DocumentLibraryControlPresenter ShowDocumentLibraryControl();
        AlmevanServerStatusControlPresenter ShowAlmevanServerStatus();
        void UpdateLibraryNameHeader(String name);
    }
}
