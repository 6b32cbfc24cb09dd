/*
 * Drives the main window. Once the base class accepts the view, it shows the search-and-filter
 * control, and the server status panel when that setting is on, and subscribes to their events.
 * Handlers either call base dialogs (about box, feedback, update check) and open the help page, or
 * forward work to the search-and-filter presenter. Startup arguments are parsed only after that
 * presenter exists, and then a purchase prompt or a tip is chosen from the remaining license days.
 * Handlers send exceptions to ManageException, and UnregisterView detaches the handlers again.
 */
using Almevan.Pinpoint.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Diagnostics;

namespace Almevan.Pinpoint.Presentation
{
    public class MainPresenter : PresenterBase
    {
        /// <summary>
        /// Opened with Process.Start when help is requested.
        /// </summary>
        private const string ONLINE_HELP_URL = "http://vendor.example/help-center/v3/pinpoint/";

        /// <summary>
        /// Set only after base registration succeeds, and stays null otherwise; UnregisterView
        /// checks it before detaching.
        /// </summary>
        private IMainView _view;
        private ResourceManager _resourceManager;
        private SearchAndFilterControlPresenter _searchAndFilterPresenter;
        /// <summary>
        /// Stays null while the status panel setting is off, which UnregisterView checks before
        /// detaching.
        /// </summary>
        private AlmevanServerStatusControlPresenter _almevanServerStatusPresenter;

        /// <summary>
        /// Any exception during setup, including one from the child presenters, is reported as
        /// critical rather than rethrown.
        /// </summary>
        public void RegisterView(IMainView view, ResourceManager resourceManager)
        {
            try
            {
                bool isFreeToUsePackage = true;
                if(base.RegisterView(view, resourceManager, isFreeToUsePackage) && view != null)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.OpenFile_Clicked += View_OpenFile_Clicked;

                    // The view returns the child presenter. Its help, feedback, about and update
                    // events are answered here because that control only re-raises them.
                    _searchAndFilterPresenter = _view.ShowSearchAndFilterControl();
                    _searchAndFilterPresenter.CheckForUpdate_Clicked += SearchAndFilterPresenter_CheckForUpdate_Clicked;
                    _searchAndFilterPresenter.OpenAboutBox_Clicked += SearchAndFilterPresenter_OpenAboutBox_Clicked;
                    _searchAndFilterPresenter.OpenOnlineHelp_Clicked += SearchAndFilterPresenter_OpenOnlineHelp_Clicked;
                    _searchAndFilterPresenter.OpenSendFeedback_Clicked += SearchAndFilterPresenter_OpenSendFeedback_Clicked;
                    _searchAndFilterPresenter.FilterStatus_Changed += SearchAndFilterPresenter_FilterStatus_Changed;

                    // The status panel is created only when this setting reads true.
                    bool showAlmevanServerStatus = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.ShowAlmevanServerStatus, false, false);
                    if (showAlmevanServerStatus)
                    {
                        _almevanServerStatusPresenter = _view.ShowAlmevanServerStatus();
                        _almevanServerStatusPresenter.Login_Clicked += AlmevanServerStatusPresenter_Login_Clicked;
                        _almevanServerStatusPresenter.OpenLibrary_Clicked += AlmevanServerStatusPresenter_OpenLibrary_Clicked;
                        _almevanServerStatusPresenter.Logout_Clicked += AlmevanServerStatusPresenter_Logout_Clicked;
                    }

                    // Must run after the search-and-filter presenter is assigned above, because
                    // ParseArguments returns early while it is null.
                    ParseArguments(ApplicationContext.Instance.StartApplicationArgs);

                    var remainingLicenseDays = GetLicenseRemainingDays();
                    // For example, 3, 0 or a negative count shows the purchase question, while 4
                    // shows the did-you-know tip.
                    if (remainingLicenseDays <= 3)
                    {
                        base.ShowPurchaseQuestion(remainingLicenseDays, "https://vendor.example/pinpoint/purchase/");
                    }
                    else
                    {
                        base.ShowDidYouKnow();
                    }
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Detaches the handlers that RegisterView attached. Removing a handler that was never
        /// added has no effect, and any exception is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.OpenFile_Clicked -= View_OpenFile_Clicked;
                }

                if(_searchAndFilterPresenter != null)
                {
                    _searchAndFilterPresenter.CheckForUpdate_Clicked -= SearchAndFilterPresenter_CheckForUpdate_Clicked;
                    _searchAndFilterPresenter.OpenAboutBox_Clicked -= SearchAndFilterPresenter_OpenAboutBox_Clicked;
                    _searchAndFilterPresenter.OpenOnlineHelp_Clicked -= SearchAndFilterPresenter_OpenOnlineHelp_Clicked;
                    _searchAndFilterPresenter.OpenSendFeedback_Clicked -= SearchAndFilterPresenter_OpenSendFeedback_Clicked;
                    _searchAndFilterPresenter.FilterStatus_Changed -= SearchAndFilterPresenter_FilterStatus_Changed;
                }

                if (_almevanServerStatusPresenter != null)
                {
                    _almevanServerStatusPresenter.Login_Clicked -= AlmevanServerStatusPresenter_Login_Clicked;
                    _almevanServerStatusPresenter.OpenLibrary_Clicked -= AlmevanServerStatusPresenter_OpenLibrary_Clicked;
                    _almevanServerStatusPresenter.Logout_Clicked -= AlmevanServerStatusPresenter_Logout_Clicked;
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// The path arrives in e.Object. A non-string or empty value is ignored, and so is a click
        /// made before the search-and-filter presenter exists.
        /// </summary>
        private void View_OpenFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var filePath = e.Object as string;
                if (_searchAndFilterPresenter != null && string.IsNullOrEmpty(filePath) == false)
                {
                    _searchAndFilterPresenter.OpenLog(filePath);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void SearchAndFilterPresenter_OpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                Process.Start(ONLINE_HELP_URL);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void SearchAndFilterPresenter_OpenSendFeedback_Clicked(object sender, EventArgs e)
        {
            try
            {
                base.ShowSendFeedback();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void SearchAndFilterPresenter_OpenAboutBox_Clicked(object sender, EventArgs e)
        {
            try
            {
                base.ShowAboutBox();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void SearchAndFilterPresenter_CheckForUpdate_Clicked(object sender, EventArgs e)
        {
            try
            {
                base.CheckForUpdate(true);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Raised through the child's SetFilterStatus. e.Object should hold a boxed bool; any other
        /// value counts as unchanged (false).
        /// </summary>
        private void SearchAndFilterPresenter_FilterStatus_Changed(object sender, ObjectEventArgs e)
        {
            try
            {
                var isFilterChanged = e.Object is bool b ? b : false;
                this.SetFilterChangeStatus(isFilterChanged);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// The status-panel actions only forward the click, and they do nothing when no
        /// search-and-filter presenter exists.
        /// </summary>
        private void AlmevanServerStatusPresenter_Login_Clicked(object sender, EventArgs e)
        {
            try
            {
                _searchAndFilterPresenter?.Login();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void AlmevanServerStatusPresenter_OpenLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                _searchAndFilterPresenter?.OpenLibrary();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        private void AlmevanServerStatusPresenter_Logout_Clicked(object sender, EventArgs e)
        {
            try
            {
                _searchAndFilterPresenter?.Logout();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Critical, ex);
            }
        }

        /// <summary>
        /// Only the first argument is used, and its document type is taken from its name. A
        /// filter-settings file opens as settings, a message log opens as a log, and any other type
        /// is ignored.
        /// </summary>
        private void ParseArguments(string[] args)
        {
            if (_searchAndFilterPresenter == null || args == null || args.Length == 0)
                return;

            string path = args[0];
            DocumentPackageType docPkgId = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(path);

            if (docPkgId == DocumentPackageType.SearchAndFilterFilter)
            {
                _searchAndFilterPresenter.OpenSearchAndFilterSettings(path);
                return;
            }
            else if (docPkgId == DocumentPackageType.SearchAndFilterLog)
            {
                _searchAndFilterPresenter.OpenLog(path);
                return;
            }
        }

        /// <summary>
        /// True when the registry holds an install path for the web service.
        /// </summary>
        public static bool IsPinpointWebServiceInstalled
        {
            get
            {
                return GetPinpointWebServiceLaunchPath() != null;
            }
        }

        /// <summary>
        /// Checks the native key first, then the Wow6432Node key used for 32-bit registrations on
        /// 64-bit Windows. Returns null when neither key, or no InstalledPath value, exists. A
        /// value that is not a string makes the cast throw.
        /// </summary>
        private static string GetPinpointWebServiceLaunchPath()
        {
            string key1 = @"Software\Almevan\Almevan Pinpoint WebService";
            var rkey = Registry.LocalMachine.OpenSubKey(key1);
            if (rkey == null)
            {
                key1 = @"Software\Wow6432Node\Almevan\Almevan Pinpoint WebService";
                rkey = Registry.LocalMachine.OpenSubKey(key1);
            }
            if (rkey != null)
            {
                var installedPathValue = rkey.GetValue("InstalledPath");
                if (installedPathValue != null)
                {
                    return (string)installedPathValue;
                }
            }
            return null;
        }

        /// <summary>
        /// Called to update a edit changed status on the view (MainPresenter)
        /// </summary>
        private void SetFilterChangeStatus(bool isChanged)
        {
            try
            {
                // When called off the UI thread, the method passes itself and the same argument to
                // the view. That second call runs on the UI thread and takes the else branch.
                if (this._view.InvokeMethodRequired)
                {
                    DelegateSetFilterChangeStatus delegateDisplayView = new DelegateSetFilterChangeStatus(SetFilterChangeStatus);
                    this._view.InvokeMethod(delegateDisplayView, new object[] { isChanged });
                }
                else
                {
                    _view.UpdateChangeStatus(isChanged);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ex);
            }
        }

        /// <summary>
        /// Has the same signature as SetFilterChangeStatus so that method can be handed to
        /// InvokeMethod.
        /// </summary>
        protected delegate void DelegateSetFilterChangeStatus(bool isChanged);
    }
}
