using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;

namespace Almevan.Workgroup.Presentation
{
    /// <summary>
    /// Define the actions of the view that contains the virtual library and several specific interfaces
    /// </summary>
    public interface IDocumentLibraryAndInterfaceViewControlView : IBaseView
    {
        #region Events

        /// <summary>
        /// Event raised when the user wants to close the current interface.
        /// </summary>
        event EventHandler<EventArgs> Close_Clicked;

        /// <summary>
        /// Event raised when the user wants to close the workgroup.
        /// </summary>
        event EventHandler<EventArgs> Quit_Clicked;

        #region Reverse Engineering

        /// <summary>
        /// Event raised when the user clicks on Open Reverse Engineering Menu.
        /// </summary>
        event EventHandler<EventArgs> OpenReverseEngineering_Clicked;

        /// <summary>
        /// Event raised when the user clicks on Open Search And Filter Tool.
        /// </summary>
        event EventHandler<EventArgs> OpenSearchAndFilter_Clicked;

        /// <summary>
        /// Event raised when the user clicks on Open Search And Filter Xml Tool.
        /// </summary>
        event EventHandler<EventArgs> OpenSearchAndFilterXml_Clicked;

        /// <summary>
        /// Event raised when the user clicks on Open Message Editor Xml Tool.
        /// </summary>
        event EventHandler<EventArgs> OpenMessageEditorXml;

        /// <summary>
        /// Event raised when the user clicks on Open De Identification Tool.
        /// </summary>
        event EventHandler<EventArgs> OpenDeIdentification_Clicked;

        /// <summary>
        /// Event raised when the user clicks on Open De Identification Xml Tool.
        /// </summary>
        event EventHandler<EventArgs> OpenDeIdentificationXml_Clicked;

        #endregion

        #region Profile Editor

        /// <summary>
        /// Event raised when the user clicks on Profile Editor.
        /// </summary>
        event EventHandler<EventArgs> ProfileEditorMenu_Opening;

        /// <summary>
        /// Event raised when the user creates a new profile.
        /// </summary>
        event EventHandler<EventArgs> OpenNewProfile_Clicked;

        /// <summary>
        /// Event raised when the user creates a new profile from a target connector.
        /// </summary>
        event EventHandler<MenuEntryEventArgs> NewProfileWithConnector_Clicked;

        /// <summary>
        /// Event raised when the user opens a file from profile editor file dialogue
        /// </summary>
        event EventHandler<EventArgs> OpenExistingProfile_Clicked;

        /// <summary>
        /// Events raise when the user opens on of profile editor recent file
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenRecentProfile_Clicked;

        #endregion

        #region Profile Editor V3

        /// <summary>
        /// Event raised when the user clicks on Profile Editor V3 Menu.
        /// </summary>
        event EventHandler<EventArgs> MenuProfileV3_Opening;

        /// <summary>
        /// Event raised when the user creates a new profile v3.
        /// </summary>
        event EventHandler<EventArgs> ProfileV3_NewProfile_Clicked;

        /// <summary>
        /// Event raised when the user creates a new profile v3 from a xsd.
        /// </summary>
        event EventHandler<EventArgs> ProfileV3_NewProfileFromXsd_Clicked;

        /// <summary>
        /// Event raised when the user opens a file from profile v3 editor file dialogue
        /// </summary>
        event EventHandler<EventArgs> ProfileV3_OpenExistingProfile_Clicked;

        /// <summary>
        /// Events raised when the user opens on of profile v3 editor recent files
        /// </summary>
        event EventHandler<ObjectEventArgs> ProfileV3_OpenRecentProfile_Clicked;

        #endregion

        #region Gap Analysis

        /// <summary>
        /// Event raised when the user clicks on Gap Analysis.
        /// </summary>
        event EventHandler<EventArgs> GapAnalysisMenu_Opening;

        /// <summary>
        /// Event raised when the user creates a new gap analysis.
        /// </summary>
        event EventHandler<EventArgs> OpenNewGapAnalysis_Clicked;

        /// <summary>
        /// Event raised when the user opens a file from gap analysis file dialogue
        /// </summary>
        event EventHandler<EventArgs> OpenExistingGapAnalysis_Clicked;

        /// <summary>
        /// Events raised when the user opens on of gap analysis recent file
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenRecentGapAnalysis_Clicked;

        /// <summary>
        /// Event raised when the user wants to compare two messages
        /// </summary>
        event EventHandler<EventArgs> OpenMessageGapAnalysis_Clicked;

        #endregion

        #region Diagram

        /// <summary>
        /// Event raised when user opens diagram dropdown menu.
        /// </summary>
        event EventHandler<RecentFilesNeededEventArgs> RecentDiagrams_Needed;

        /// <summary>
        /// Event raised when user clicked on diagram recent file
        /// </summary>
        event EventHandler<ObjectEventArgs> RecentDiagram_Clicked;

        /// <summary>
        /// Event raised when user wants to start new diagram
        /// </summary>
        event EventHandler<EventArgs> StartNewDiagram_Clicked;

        /// <summary>
        /// Event raised when user opens a file from diagram file dialogue
        /// </summary>
        event EventHandler<EventArgs> OpenExistingDiagram_Clicked;
        #endregion

        #region Scenario Editor

        /// <summary>
        /// Event raised when user opens scenario editor dropdown menu.
        /// </summary>
        event EventHandler<EventArgs> ScenarioEditorMenu_Opening;

        /// <summary>
        /// Event raised when the user wants to start new scenario suite
        /// </summary>
        event EventHandler<EventArgs> StartNewScenarioSuite_Clicked;

        /// <summary>
        /// Event raised when user opens a file from scenario suite file dialogue
        /// </summary>
        event EventHandler<EventArgs> OpenExistingScenarioSuite_Clicked;

        /// <summary>
        /// Event raised when user clicked on scenario suite recent file
        /// </summary>
        event EventHandler<ObjectEventArgs> OpenRecentScenarioSuite_Clicked;

        #endregion

        /// <summary>
        /// Event raised when the user wants to use Almevan synchronizer.
        /// </summary>
        event EventHandler<EventArgs> OpenSynchronizer_Clicked;

        /// <summary>
        /// Event raised when the user wants to open HL7 Message Checker.
        /// </summary>
        event EventHandler<EventArgs> OpenHL7MessageValidation_Clicked;

        /// <summary>
        /// Event raised when the user wants to open HL7 Message Player.
        /// </summary>
        event EventHandler<EventArgs> OpenHL7MessagePlayer_Clicked;

        /// <summary>
        /// Event raised when the user wants to open HL7 Message Maker.
        /// </summary>
        event EventHandler<EventArgs> OpenHL7MessageMaker_Clicked;

        /// <summary>
        /// Event raised when the user wants to open HL7 Message Generator.
        /// </summary>
        event EventHandler<EventArgs> OpenHL7MessageGenerator_Clicked;

        /// <summary>
        /// Event raised when the user wants to open HL7 Message Editor.
        /// </summary>
        event EventHandler<EventArgs> OpenHL7MessageEditor_Clicked;

        /// <summary>
        /// Event raised when the user wants to open Almevan Profile Library.
        /// </summary>
        event EventHandler<EventArgs> ManageExtraContent_Clicked;

        /// <summary>
        /// Event sent when the user wants to display the options window.
        /// </summary>
        event EventHandler<EventArgs> OpenOptions_Clicked;

        /// <summary>
        /// During the menu opening
        /// </summary>
        event EventHandler<ActionsNeededEventArgs> Actions_Needed;

        /// <summary>
        /// Event raised when the user clicks on an add on menu item
        /// </summary>
        event EventHandler<MenuEntryEventArgs> Action_Clicked;
        /// <summary>
        /// Event sent to open the online help file.
        /// </summary>
        event EventHandler<EventArgs> OpenOnlineHelp_Clicked;

        /// <summary>
        /// Event sent to open the feedback form.
        /// </summary>
        event EventHandler<EventArgs> OpenSendFeedback_Clicked;

        /// <summary>
        /// Event sent to check updates.
        /// </summary>
        event EventHandler<EventArgs> CheckForUpdate_Clicked;

        /// <summary>
        /// Event sent to open the About box (version information).
        /// </summary>
        event EventHandler<EventArgs> OpenAboutBox_Clicked;

        /// <summary>
        /// Event sent to manually open a library.
        /// </summary>
        event EventHandler<EventArgs> OpenLocalLibrary_Clicked;

        #endregion

        #region Properties

        /// <summary>
        /// Set the list of files recently used that will be displayed in the menu.
        /// </summary>
        List<String> ProfileEditorRecentFiles { set; }

        /// <summary>
        /// Set the list of files recently used that will be displayed in the menu.
        /// </summary>
        List<String> ProfileV3RecentFiles { set; }

        /// <summary>
        /// Set the list of files recently used that will be displayed in the menu.
        /// </summary>
        List<String> GapAnalysisRecentFiles { set; }

        /// <summary>
        /// Set the list of files recently used that will be displayed in the menu.
        /// </summary>
        List<String> ScenarioEditorRecentFiles { set; }

        /// <summary>
        /// Indicates if the menu is enabled or not.
        /// </summary>
        Boolean MenuEnabled { set; }

        /// <summary>
        /// Set the list of target connector for the new profile editor with connector menu entry
        /// </summary>
        List<MenuEntry> ProfileEditorNewWithConnectorMenuEntries { set; }

        #endregion

        #region Methods
       
        /// <summary>
        /// Create the document library control if this one has not already been created.
        /// </summary>
        DocumentLibraryControlPresenter ShowDocumentLibrary();

        /// <summary>
        /// Show options.
        /// </summary>
        void ShowOptions();

        /// <summary>
        /// Show the Message Gap Analysis view.
        /// </summary>
        MessageGapAnalysisControlPresenter ShowMessageGapAnalysis();

        #endregion
    }
}
