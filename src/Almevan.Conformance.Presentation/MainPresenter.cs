/*
 * Coordinates the main window of the conformance application by relaying menu, server-status and
 * connection events to a document library presenter and pushing state back to the view.
 * RegisterView subscribes to the adapter's connection event, then wires the view only when the
 * base registration returns true. It obtains the library and server-status presenters from the
 * view, and opens whatever the start-up arguments request or falls back to the default display.
 * Most menu handlers forward to the library presenter and send every exception to ManageException.
 * UnregisterView detaches the same handlers that RegisterView attached.
 */
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Conformance.Presentation
{
    public class MainPresenter : PresenterBase
    {
        /// <summary>
        /// Matches UpdateConnectionStatus's signature so that method can hand itself to the view's
        /// InvokeMethod when it is called off the UI thread.
        /// </summary>
        protected delegate void UpdateConnectionStatusDelegate();

        /// <summary>
        /// Address passed to Process.Start when online help is requested; it is not sent anywhere
        /// else in this class.
        /// </summary>
        private const string ONLINE_HELP_URL = "https://help.example/help-center/v3/conformance/";
        /// <summary>
        /// Assigned only when RegisterView passes its gate; it stays null otherwise, which
        /// UnregisterView and UpdateConnectionStatus check before using it.
        /// </summary>
        private IMainView _view;
        /// <summary>
        /// Kept for ShowInvalidFileException, which reads the title and description of the
        /// invalid-file error from it.
        /// </summary>
        private ResourceManager _resourceManager;
        /// <summary>
        /// Returned by the view during registration; nearly every menu command and the argument
        /// parser act through it, and most handlers null-check it first.
        /// </summary>
        private DocumentLibraryControlPresenter _documentLibraryControlPresenter;
        /// <summary>
        /// Created only when the ServerAvailable setting is true, so it is null whenever server
        /// support is off.
        /// </summary>
        private AlmevanServerStatusControlPresenter _almevanServerStatusPresenter;

        public void RegisterView(IMainView view, ResourceManager resourceManager)
        {
            try
            {
                // The boolean returned by the base registration decides whether any view wiring
                // happens; if it is false or the view is null, the method only subscribes to the
                // adapter event.
                bool requiresPassword = base.RegisterView(view, resourceManager, true);
                // Subscribed ahead of the gate, so the adapter event is attached even when the
                // view is not wired; UnregisterView removes it unconditionally.
                Adapter.Instance.ConnectionStatusChanged += new EventHandler<EventArgs>(Adapter_ConnectionStatusChanged);
                if (requiresPassword && view != null)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Each subscription here has a matching removal in UnregisterView; a handler
                    // added to one list must be added to the other or it stays attached.
                    _view.Menu_Activated += new EventHandler<EventArgs>(View_Menu_Activated);
                    _view.Arguments_Received += new EventHandler<ArgumentsReceivedEventArgs>(View_Arguments_Received);
                    _view.OpenLibrary_Clicked += new EventHandler<EventArgs>(View_OpenLibrary_Clicked);
                    _view.Close_Clicked += new EventHandler<EventArgs>(View_Close_Clicked);
                    _view.Quit_Clicked += new EventHandler<EventArgs>(View_Quit_Clicked);
                    _view.OpenReverseEngineering_Clicked += new EventHandler<EventArgs>(View_OpenReverseEngineering_Clicked);
                    _view.ProfileEditorMenu_Opening += new EventHandler<EventArgs>(View_ProfileEditorMenu_Opening);
                    _view.OpenNewProfile_Clicked += new EventHandler<EventArgs>(View_OpenNewProfile_Clicked);
                    _view.OpenExistingProfile_Clicked += new EventHandler<EventArgs>(View_OpenExistingProfile_Clicked);
                    _view.OpenRecentProfile_Clicked += new EventHandler<ObjectEventArgs>(View_OpenRecentProfile_Clicked);
                    _view.GapAnalysisMenu_Opening += new EventHandler<EventArgs>(View_GapAnalysisMenu_Opening);
                    _view.OpenNewGapAnalysis_Clicked += new EventHandler<EventArgs>(View_OpenNewGapAnalysis_Clicked);
                    _view.OpenExistingGapAnalysis_Clicked += new EventHandler<EventArgs>(View_OpenExistingGapAnalysis_Clicked);
                    _view.OpenRecentGapAnalysis_Clicked += new EventHandler<ObjectEventArgs>(View_OpenRecentGapAnalysis_Clicked);
                    _view.OpenSynchronizer_Clicked += new EventHandler<EventArgs>(View_OpenSynchronizer_Clicked);
                    _view.OpenHL7MessageValidation_Clicked += new EventHandler<EventArgs>(View_OpenHL7MessageValidation_Clicked);
                    _view.OpenPinpoint_Clicked += new EventHandler<EventArgs>(View_OpenPinpoint_Clicked);
                    _view.ManageExtraContent_Clicked += new EventHandler<EventArgs>(View_ManageExtraContent_Clicked);
                    _view.OpenOptions_Clicked += new EventHandler<EventArgs>(View_OpenOptions_Clicked);
                    _view.MenuEntry_Clicked += new EventHandler<MenuEntryEventArgs>(View_MenuEntry_Clicked);
                    _view.OpenOnlineHelp_Clicked += new EventHandler<EventArgs>(View_OpenOnlineHelp_Clicked);
                    _view.OpenSendFeedback_Clicked += new EventHandler<EventArgs>(View_OpenSendFeedback_Clicked);
                    _view.CheckForUpdate_Clicked += new EventHandler<EventArgs>(View_CheckForUpdate_Clicked);
                    _view.OpenAboutBox_Clicked += new EventHandler<EventArgs>(View_OpenAboutBox_Clicked);

                    // The view creates and shows the library control and returns its presenter;
                    // its three events are wired immediately so no change is missed.
                    _documentLibraryControlPresenter = _view.ShowDocumentLibraryControl();
                    _documentLibraryControlPresenter.AvailableAction_Changed += new EventHandler<ConformanceAvailableActionEventArgs>(DocumentLibraryControlPresenter_AvailableAction_Changed);
                    _documentLibraryControlPresenter.CurrentLibrary_Changed += new EventHandler<ObjectEventArgs>(DocumentLibraryControlPresenter_CurrentLibrary_Changed);
                    _documentLibraryControlPresenter.Quit_Clicked += new EventHandler<EventArgs>(DocumentLibraryControlPresenter_Quit_Clicked);

                    // The server status control is shown and wired only when the ServerAvailable
                    // app setting is true.
                    if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ServerAvailable))
                    {
                        _almevanServerStatusPresenter = _view.ShowAlmevanServerStatus();
                        _almevanServerStatusPresenter.Login_Clicked += new EventHandler<EventArgs>(AlmevanServerStatusPresenter_Login_Clicked);
                        _almevanServerStatusPresenter.OpenLibrary_Clicked += new EventHandler<EventArgs>(AlmevanServerStatusPresenter_OpenLibrary_Clicked);
                        _almevanServerStatusPresenter.ManageLibrary_Clicked += new EventHandler<EventArgs>(AlmevanServerStatusPresenter_ManageLibrary_Clicked);
                        _almevanServerStatusPresenter.Logout_Clicked += new EventHandler<EventArgs>(AlmevanServerStatusPresenter_Logout_Clicked);
                    }
                    //Verify if there is arguments passing when opening the application. If so, then load the data. If not, default behavior.
                    string[] args = ApplicationContext.Instance.StartApplicationArgs;
                    // ParseArguments returns false when there are no arguments, when they are not
                    // recognised, or when a server library fails to connect; in each case the
                    // library presenter shows its default data.
                    if (!ParseArguments(args))
                    {
                        _documentLibraryControlPresenter.DisplayData();
                    }
                    // Called last, after the initial data or the requested document has been
                    // opened.
                    base.ShowDidYouKnow();
                }
            }
            catch (Exception ex)
            {
                // An exception here stops registration partway, leaving some handlers attached and
                // some fields null; the null checks in UnregisterView allow for that.
                ManageException(ErrorType.System, ex);
            }
        }

        public void UnregisterView()
        {
            // Any exception during detaching is swallowed, so unregistering always returns
            // normally.
            try
            {
                // A new delegate removes the earlier one because delegate equality compares target
                // and method, not instance.
                Adapter.Instance.ConnectionStatusChanged -= new EventHandler<EventArgs>(Adapter_ConnectionStatusChanged);

                // Skipped when registration was gated out, because _view was never assigned.
                if (_view != null)
                {
                    _view.Menu_Activated -= new EventHandler<EventArgs>(View_Menu_Activated);
                    _view.Arguments_Received -= new EventHandler<ArgumentsReceivedEventArgs>(View_Arguments_Received);
                    _view.OpenLibrary_Clicked -= new EventHandler<EventArgs>(View_OpenLibrary_Clicked);
                    _view.Close_Clicked -= new EventHandler<EventArgs>(View_Close_Clicked);
                    _view.Quit_Clicked -= new EventHandler<EventArgs>(View_Quit_Clicked);
                    _view.OpenReverseEngineering_Clicked -= new EventHandler<EventArgs>(View_OpenReverseEngineering_Clicked);
                    _view.ProfileEditorMenu_Opening -= new EventHandler<EventArgs>(View_ProfileEditorMenu_Opening);
                    _view.OpenNewProfile_Clicked -= new EventHandler<EventArgs>(View_OpenNewProfile_Clicked);
                    _view.OpenExistingProfile_Clicked -= new EventHandler<EventArgs>(View_OpenExistingProfile_Clicked);
                    _view.OpenRecentProfile_Clicked -= new EventHandler<ObjectEventArgs>(View_OpenRecentProfile_Clicked);
                    _view.GapAnalysisMenu_Opening -= new EventHandler<EventArgs>(View_GapAnalysisMenu_Opening);
                    _view.OpenNewGapAnalysis_Clicked -= new EventHandler<EventArgs>(View_OpenNewGapAnalysis_Clicked);
                    _view.OpenExistingGapAnalysis_Clicked -= new EventHandler<EventArgs>(View_OpenExistingGapAnalysis_Clicked);
                    _view.OpenRecentGapAnalysis_Clicked -= new EventHandler<ObjectEventArgs>(View_OpenRecentGapAnalysis_Clicked);
                    _view.OpenSynchronizer_Clicked -= new EventHandler<EventArgs>(View_OpenSynchronizer_Clicked);
                    _view.OpenHL7MessageValidation_Clicked -= new EventHandler<EventArgs>(View_OpenHL7MessageValidation_Clicked);
                    _view.OpenPinpoint_Clicked -= new EventHandler<EventArgs>(View_OpenPinpoint_Clicked);
                    _view.ManageExtraContent_Clicked -= new EventHandler<EventArgs>(View_ManageExtraContent_Clicked);
                    _view.OpenOptions_Clicked -= new EventHandler<EventArgs>(View_OpenOptions_Clicked);
                    _view.MenuEntry_Clicked -= new EventHandler<MenuEntryEventArgs>(View_MenuEntry_Clicked);
                    _view.OpenOnlineHelp_Clicked -= new EventHandler<EventArgs>(View_OpenOnlineHelp_Clicked);
                    _view.OpenSendFeedback_Clicked -= new EventHandler<EventArgs>(View_OpenSendFeedback_Clicked);
                    _view.CheckForUpdate_Clicked -= new EventHandler<EventArgs>(View_CheckForUpdate_Clicked);
                    _view.OpenAboutBox_Clicked -= new EventHandler<EventArgs>(View_OpenAboutBox_Clicked);
                }

                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.AvailableAction_Changed -= new EventHandler<ConformanceAvailableActionEventArgs>(DocumentLibraryControlPresenter_AvailableAction_Changed);
                    _documentLibraryControlPresenter.CurrentLibrary_Changed -= new EventHandler<ObjectEventArgs>(DocumentLibraryControlPresenter_CurrentLibrary_Changed);
                    _documentLibraryControlPresenter.Quit_Clicked -= new EventHandler<EventArgs>(DocumentLibraryControlPresenter_Quit_Clicked);
                }

                if (_almevanServerStatusPresenter != null)
                {
                    _almevanServerStatusPresenter.Login_Clicked -= new EventHandler<EventArgs>(AlmevanServerStatusPresenter_Login_Clicked);
                    _almevanServerStatusPresenter.OpenLibrary_Clicked -= new EventHandler<EventArgs>(AlmevanServerStatusPresenter_OpenLibrary_Clicked);
                    _almevanServerStatusPresenter.ManageLibrary_Clicked -= new EventHandler<EventArgs>(AlmevanServerStatusPresenter_ManageLibrary_Clicked);
                    _almevanServerStatusPresenter.Logout_Clicked -= new EventHandler<EventArgs>(AlmevanServerStatusPresenter_Logout_Clicked);
                }
            }
            catch
            {
            }
        }

        #region View

        /// <summary>
        /// Update Pinpoint status
        /// </summary>
        private void View_Menu_Activated(object sender, EventArgs e)
        {
            // Re-checked every time the menu is activated, so the menu item reflects the
            // application being installed or removed while this window is open.
            try
            {
                _view.OpenPinpointEnabled = ApplicationUtil.IsApplicationInstalled(ApplicationCode.Pinpoint);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        /// <summary>
        /// Capture new arguments sent after an initial start.
        /// These arguments may appear when an user tries to open a Conformance file from the explorer while the application is already open.
        /// </summary>
        private void View_Arguments_Received(object sender, ArgumentsReceivedEventArgs e)
        {
            try
            {
                // The return value is ignored: unrecognised arguments leave the current document
                // as it is rather than calling DisplayData.
                ParseArguments(e.Args);  
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when the library presenter was never created.
                if (_documentLibraryControlPresenter != null)
                {
                    // The read-only flag is cleared first, because opening a file from the
                    // start-up arguments may have set it to true.
                    _documentLibraryControlPresenter.IsReadOnly = false;
                    _documentLibraryControlPresenter.OpenLocalLibrary();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_Close_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.Close();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Quitting goes through the library presenter when one exists; its Quit_Clicked
                // event later closes the window through
                // DocumentLibraryControlPresenter_Quit_Clicked.
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.Quit();
                }
                else
                {
                    // Without a library presenter there is nothing to close first, so the window
                    // closes directly.
                    _view.CloseConformance();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenReverseEngineering_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    // The cast to MenuEntryEventArgs selects the overload that takes a menu entry;
                    // passing null means no entry is supplied from this menu.
                    _documentLibraryControlPresenter.OpenReverseEngineering((MenuEntryEventArgs)null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_ProfileEditorMenu_Opening(object sender, EventArgs e)
        {
            try
            {
                // Recent files are read each time the menu opens, filtered to standalone
                // specifications and the adapter's current library path, so the list follows
                // library switches.
                _view.ProfileEditorRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.ConformanceStandaloneSpecification, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenNewProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.StartNewProfile();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenExistingProfile_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.OpenExistingProfile();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenRecentProfile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The recent-file entry carries its path as an object; a non-string or empty value
                // is ignored.
                string profilePath = e.Object as string;
                if (_documentLibraryControlPresenter != null && !string.IsNullOrEmpty(profilePath))
                {
                    _documentLibraryControlPresenter.OpenProfileFromRootNameAndName(profilePath);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_GapAnalysisMenu_Opening(object sender, EventArgs e)
        {
            try
            {
                // Recent gap analysis files are fetched each time the menu opens, filtered to the
                // gap analysis type and the current library path.
                _view.GapAnalysisRecentFiles = ApplicationContext.Instance.RecentFiles.GetFiles(DocumentPackageType.ConformanceGapAnalysis, Adapter.Instance.CurrentLibraryPath);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenNewGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    // Null is passed as the single argument when a new gap analysis is started
                    // from this menu.
                    _documentLibraryControlPresenter.StartNewGapAnalysis(null);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenExistingGapAnalysis_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.OpenExistingGapAnalysis();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenRecentGapAnalysis_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Anything other than a non-empty string in the event's Object is ignored.
                string gapAnalysisFileName = e.Object as string;
                if (!string.IsNullOrEmpty(gapAnalysisFileName) && _documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.OpenGapAnalysisFromFileName(gapAnalysisFileName);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenSynchronizer_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.OpenSynchronizer();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenHL7MessageValidation_Clicked(object sender, EventArgs e)
        {
            try
            {
                // This call is made without the null check used by the other handlers; an
                // exception from it goes to ManageException.
                _documentLibraryControlPresenter.ShowHL7MessageValidation();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenPinpoint_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Installation is checked again at click time, since the menu item's enabled state
                // was set when the menu was last activated.
                if (ApplicationUtil.IsApplicationInstalled(ApplicationCode.Pinpoint))
                {
                    ApplicationUtil.StartApplication(ApplicationCode.Pinpoint);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_ManageExtraContent_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    // True is passed as the single argument when the template editor is opened
                    // from this menu.
                    _documentLibraryControlPresenter.OpenCustomTemplateEditor(true);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenOptions_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.ShowOptions();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                // An exception from Process.Start, for example when no handler for the address is
                // available, is routed to ManageException.
                Process.Start(ONLINE_HELP_URL);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowSendFeedback();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
        {
            try
            {
                // True is passed as the single argument when the update check is started from this
                // menu.
                CheckForUpdate(true);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_OpenAboutBox_Clicked(object sender, EventArgs e)
        {
            try
            {
                ShowAboutBox();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_ChangePassword_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Subscribes to the password dialog presenter's event; the handler removes itself
                // once the event fires.
                ShowServerChangePassword().PasswordChanged += new EventHandler<ServerChangePasswordEventArgs>(ServerChangePasswordPresenter_PasswordChanged);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void View_MenuEntry_Clicked(object sender, MenuEntryEventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    // Menu entries built from e.MenuEntries in AvailableAction_Changed come back
                    // here and are passed unchanged to the library presenter.
                    _documentLibraryControlPresenter.PerformAction(e);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        #endregion

        #region Adapter

        private void Adapter_ConnectionStatusChanged(object sender, EventArgs e)
        {
            try
            {
                // The adapter may raise this event off the UI thread; UpdateConnectionStatus
                // handles the switch to the UI thread.
                UpdateConnectionStatus();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        #endregion

        #region DocumentLibraryControlPresenter

        private void DocumentLibraryControlPresenter_AvailableAction_Changed(object sender, ConformanceAvailableActionEventArgs e)
        {
            try
            {
                // Each flag from the event args is copied directly onto the matching view
                // property; the view keeps no other record of which actions are available.
                _view.CloseEnabled = e.CloseEnabled;
                _view.GapAnalysisEnabled = e.GapAnalysisEnabled;
                _view.ManageExtraContentEnabled = e.ManageExtraContentEnabled;
                _view.ReverseEngineeringEnabled = e.ReverseEngineeringEnabled;
                _view.SynchronizeProfileEnabled = e.SynchronizeProfileEnabled;
                _view.MessageValidationEnabled = e.MessageValidationEnabled;
                // Replaces the dynamic menu entries as a whole; clicks on them are reported
                // through MenuEntry_Clicked.
                _view.MenuEntries_Actions = e.MenuEntries;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void DocumentLibraryControlPresenter_CurrentLibrary_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                // Only a string updates the header; a null or non-string value leaves the header
                // unchanged.
                string library = e.Object as string;
                if (library != null)
                {
                    _view.UpdateLibraryNameHeader(library);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void DocumentLibraryControlPresenter_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Raised by the library presenter after its own quit handling, so the window
                // closes last.
                _view.CloseConformance();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        #endregion

        #region AlmevanServerStatusPresenter

        /// <summary>
        /// Each server status command is forwarded unchanged to the library presenter, which
        /// carries out the login, library and logout work.
        /// </summary>
        private void AlmevanServerStatusPresenter_Login_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.Login();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void AlmevanServerStatusPresenter_OpenLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.OpenServerLibrary();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void AlmevanServerStatusPresenter_ManageLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.ManageLibrary();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        private void AlmevanServerStatusPresenter_Logout_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.Logout();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        #endregion

        #region ServerChangePasswordPresenter

        private void ServerChangePasswordPresenter_PasswordChanged(object sender, ServerChangePasswordEventArgs e)
        {
            try
            {
                // The handler detaches itself from the sender so a dialog presenter that is
                // discarded does not keep a reference to this presenter.
                ServerChangePasswordPresenter presenter = sender as ServerChangePasswordPresenter;
                if (presenter != null)
                {
                    // Remove event handler
                    presenter.PasswordChanged -= new EventHandler<ServerChangePasswordEventArgs>(ServerChangePasswordPresenter_PasswordChanged);
                }

                // After a successful password change, the open library is closed.
                if (_documentLibraryControlPresenter != null)
                {
                    _documentLibraryControlPresenter.Close();
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, no error type is passed here.
                ManageException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Parse request arguments that could have been sent to the Conformance application at start.
        /// Expected arguments are either a single file path, or an element id (-i) with an optional library (-l) and server (-s).
        /// </summary>
        /// <param name="args">HL7 Conformance request arguments</param>
        private bool ParseArguments(string[] args)
        {
            // With no library presenter or a null array, nothing is opened and the method returns
            // false.
            if (_documentLibraryControlPresenter != null && args != null)
            {
                //Opening of a single file
                if (args.Length == 1)
                {
                    // One argument is treated as a file path; its package type is taken from the
                    // name, and Unknown falls back to content checks below.
                    string requestFile = args[0];
                    // The order of checks matters: an Unknown file that passes
                    // Library.IsLibraryFile opens as a library even if it would also pass the gap
                    // analysis check.
                    DocumentPackageType packageType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(requestFile);
                    if (packageType == DocumentPackageType.ConformanceStandaloneSpecification)
                    {
                        // Open as readonly file
                        _documentLibraryControlPresenter.IsReadOnly = true;
                        // Standalone specifications open read-only; the flag is set on the
                        // presenter before the open call.
                        _documentLibraryControlPresenter.OpenStandAloneSpecification(requestFile, true);
                        return true;
                    }
                    else if (packageType == DocumentPackageType.ConformanceProfileXml)
                    {
                        // Open as readonly file
                        _documentLibraryControlPresenter.IsReadOnly = true;
                        _documentLibraryControlPresenter.OpenProfileXmlFromFileName(requestFile);
                        return true;
                    }
                    else if (packageType == DocumentPackageType.ConformanceLibrary || (packageType == DocumentPackageType.Unknown && Library.IsLibraryFile(requestFile)))
                    {
                        // A library opened from a file is editable, so any read-only state left
                        // from an earlier file is cleared.
                        _documentLibraryControlPresenter.IsReadOnly = false;
                        _documentLibraryControlPresenter.OpenLocalLibrary(requestFile);
                        return true;
                    }
                    else if (packageType == DocumentPackageType.ConformanceGapAnalysis || (packageType == DocumentPackageType.Unknown && GapAnalysisUtil.IsGapAnalysisFile(requestFile)))
                    {
                        // An empty path is passed to OpenLocalLibrary before the gap analysis is
                        // loaded; IsReadOnly is left at its current value on this path.
                        _documentLibraryControlPresenter.OpenLocalLibrary(string.Empty);
                        _documentLibraryControlPresenter.OpenGapAnalysisFromFileName(requestFile);
                        return true;
                    }
                    else if (packageType == DocumentPackageType.Unknown)
                    {
                        // Unrecognised files show an error and the method returns false, so at
                        // start-up the default data is still displayed.
                        ShowInvalidFileException();
                    }
                }
                //Opening of an element portion of the file.
                else if (args.Length > 1)
                {
                    //Parse the request arguments
                    int idArgPos = Array.IndexOf<string>(args, "-i");
                    // Flags are found by position in any order, and each value is the next
                    // argument; for example, ["-l","lib","-i","E1"] gives libArgPos 0 and idArgPos
                    // 2, so elementId is "E1" and localLib is "lib".
                    int libArgPos = Array.IndexOf<string>(args, "-l");

                    //The element Id argument must exist
                    if (idArgPos >= 0 && args.Length > idArgPos + 1)
                    {
                        string elementId = args[idArgPos + 1];

                        //Check if a library is specified
                        if (libArgPos >= 0 && args.Length > libArgPos + 1)
                        {
                            // The "-s" flag is searched for only when a library value is present;
                            // without "-l", a server argument has no effect.
                            int serverArgPos = Array.IndexOf<string>(args, "-s");
                            string localLib = args[libArgPos + 1];

                            //Check if the file is a server file
                            if (serverArgPos >= 0 && args.Length > serverArgPos + 1)
                            {
                                string serverUrl = args[serverArgPos + 1];
                                // Opens the named library from the given server; the element is
                                // selected only if the adapter reports a connection afterwards.
                                _documentLibraryControlPresenter.OpenServerLibrary(localLib, serverUrl);

                                //Only applicable if the connection to the server was a success
                                if (Adapter.Instance.IsConnected)
                                {
                                    // When the connection fails, control falls through to return
                                    // false, and at start-up RegisterView then shows the default
                                    // data.
                                    _documentLibraryControlPresenter.SelectElementById(elementId, true);
                                    return true;
                                }
                            }
                            //Open a local library containing the element
                            else
                            {
                                // Without a server, the library is opened as an editable local
                                // file and the element is selected in it.
                                _documentLibraryControlPresenter.IsReadOnly = false;
                                _documentLibraryControlPresenter.OpenLocalLibrary(localLib);
                                _documentLibraryControlPresenter.SelectElementById(elementId, true);
                                return true;
                            }
                        }
                        else
                        {
                            // With only an element id, the default data is loaded first so
                            // SelectElementById can search it.
                            _documentLibraryControlPresenter.DisplayData();
                            _documentLibraryControlPresenter.SelectElementById(elementId, true);
                            return true;
                        }
                    }
                }
            }
            // Reached when there are no arguments or they are not recognised, when a single file
            // is of a type not handled above, or when a server library fails to connect.
            return false;
        }

        private void ShowInvalidFileException()
        {
            // Both strings come from the resource manager stored at registration.
            string title = ResourceUtil.GetResource(_resourceManager, "ttlMainPresenterLoadingXmlExceptionError");
            string description = ResourceUtil.GetResource(_resourceManager, "lblMainPresenterLoadingXmlExceptionError");
            _view.ShowError(new ErrorMessage(ErrorType.Error, title, description, null));
        }

        private void UpdateConnectionStatus()
        {
            if (_view != null)
            {
                // When the call arrives from a thread other than the view's, the method re-queues
                // itself through InvokeMethod and returns, so the work below runs only on the
                // view's thread.
                if (_view.InvokeMethodRequired)
                {
                    _view.InvokeMethod(new UpdateConnectionStatusDelegate(UpdateConnectionStatus));
                }
                else
                {
                    try
                    {
                        // Only a connected adapter changes state: the library becomes editable and
                        // the header shows the LibraryName app setting; a disconnect leaves the
                        // view as it is.
                        if(Adapter.Instance.IsConnected)
                        {
                            _documentLibraryControlPresenter.IsReadOnly = false;
                            string library = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.LibraryName);
                            _view.UpdateLibraryNameHeader(library);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors here are logged instead of passed to ManageException, so a
                        // failure while refreshing the connection state shows no error message.
                        ErrorUtil.LogError(ex);
                    }
                }
            }
        }
    }
}
