/*
 * Presenter of the main window. On registration it asks the view for the de-identification control
 * and, when an application setting enables it, a server status control, then uses the start-up
 * arguments to decide what to open. A path from start-up or from the view's open-file event goes
 * through ParsePathArgument. That method opens a rules package directly; for a report log package
 * it first loads default or new rules and then opens the log. Login, library and logout clicks on
 * the status control are passed on to the de-identification presenter, and exceptions raised in
 * handlers go to ManageException instead of propagating.
 */
using System;
using System.Resources;
using System.IO;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Cloak.Shared.Presentation;
using Almevan.ServerAdapter;

namespace Almevan.Cloak.Presentation
{
    public class MainPresenter : PresenterBase
    {
        #region Private members

        private IMainView _view;
        private ResourceManager _resourceManager;
        private DeIdentificationControlPresenter _deIdentificationPresenter;
        private AlmevanServerStatusControlPresenter _almevanServerStatusPresenter;
        #endregion

        #region Public methods

        /// <summary>
        /// Nothing is wired unless the base registration succeeds and the view is not null. The
        /// order matters: ParseArguments needs _deIdentificationPresenter, which
        /// ShowDeIdentificationControl sets just before it.
        /// </summary>
        public void RegisterView(IMainView view, ResourceManager resourceManager)
        {
            try
            {
                if (base.RegisterView(view, resourceManager) && view != null)
                {
                    _resourceManager = resourceManager;
                    _view = view;

                    _view.OpenFile_Clicked += View_OpenFile_Clicked;

                    _deIdentificationPresenter = _view.ShowDeIdentificationControl();

                    // false is passed as the default value, so the status control appears only
                    // when the setting yields true.
                    if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.General_EnabledAlmevanServerStatus, false))
                    {
                        ShowAlmevanServerStatus();
                    }
                    ParseArguments(ApplicationContext.Instance.StartApplicationArgs);

                    base.ShowDidYouKnow();
                }
            }
            catch (Exception ex)
            { ManageException(ErrorType.CommonErrorType, ex); }
        }

        /// <summary>
        /// Detaches the open-file handler and the three status-control handlers attached during
        /// registration. Any exception is swallowed, so unregistering never throws to the caller.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.OpenFile_Clicked -= View_OpenFile_Clicked;
                }

                if (_almevanServerStatusPresenter != null)
                {
                    _almevanServerStatusPresenter.Login_Clicked -= AlmevanServerStatusPresenter_Login_Clicked;
                    _almevanServerStatusPresenter.OpenLibrary_Clicked -= AlmevanServerStatusPresenter_OpenLibrary_Clicked;
                    _almevanServerStatusPresenter.Logout_Clicked -= AlmevanServerStatusPresenter_Logout_Clicked;
                }
            }
            catch (Exception)
            { }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// The event's Object is treated as a path; a non-string value becomes null, and
        /// ParsePathArgument ignores null or empty paths.
        /// </summary>
        private void View_OpenFile_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                ParsePathArgument(e.Object as string);
            }
            catch (Exception ex)
            { ManageException(ErrorType.CommonErrorType, ex); }
        }

        private void AlmevanServerStatusPresenter_Login_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentificationPresenter.Login();
            }
            catch (Exception ex)
            { ManageException(ErrorType.CommonErrorType, ex); }
        }

        private void AlmevanServerStatusPresenter_OpenLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentificationPresenter.OpenLibrary();
            }
            catch (Exception ex)
            { ManageException(ErrorType.CommonErrorType, ex); }

        }

        private void AlmevanServerStatusPresenter_Logout_Clicked(object sender, EventArgs e)
        {
            try
            {
                _deIdentificationPresenter.Logout();
            }
            catch (Exception ex)
            { ManageException(ErrorType.CommonErrorType, ex); }

        }

        /// <summary>
        /// Only the first argument is used. With no arguments, the default rules file is opened
        /// when GetDefaultDeIdentificationRulesEntry finds one; otherwise empty rules are started.
        /// Nothing happens while the de-identification presenter is null.
        /// </summary>
        private void ParseArguments(string[] args)
        {
            if (_deIdentificationPresenter != null)
            {
                if (args != null
                    && args.Length > 0)
                {
                    var path = args[0];

                    ParsePathArgument(path);
                }
                else
                {
                    OpenSaveEntry defaultDeIdentifyEntry = GetDefaultDeIdentificationRulesEntry();
                    if (defaultDeIdentifyEntry != null)
                    {
                        _deIdentificationPresenter.OpenDeIdentifySetting(defaultDeIdentifyEntry);
                    }
                    else
                    {
                        _deIdentificationPresenter.StartNewDeIdentificationSettings();
                    }
                }
            }
        }

        /// <summary>
        /// The document type is taken from the path's name. Any type other than a rules package or
        /// a report log package is ignored. For a log, rules are put in place first (default or
        /// new), and only then is OpenLog called with the same path.
        /// </summary>
        private void ParsePathArgument(string path)
        {
            if (_deIdentificationPresenter != null && !string.IsNullOrEmpty(path))
            {
                var documentType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(path);

                if (documentType == DocumentPackageType.CloakRulesPackage)
                {
                    _deIdentificationPresenter.OpenDeIdentifySetting(new OpenSaveEntry(path));
                }
                else if (documentType == DocumentPackageType.CloakReportLogPackage)
                {
                    var defaultDeIdentifyEntry = GetDefaultDeIdentificationRulesEntry();
                    if (defaultDeIdentifyEntry != null)
                    {
                        _deIdentificationPresenter.OpenDeIdentifySetting(defaultDeIdentifyEntry);
                    }
                    else
                    {
                        _deIdentificationPresenter.StartNewDeIdentificationSettings();
                    }

                    _deIdentificationPresenter.OpenLog(new OpenSaveEntry(path));
                }
            }
        }

        /// <summary>
        /// The returned presenter is kept in a field so that UnregisterView can detach the same
        /// three handlers from it.
        /// </summary>
        private void ShowAlmevanServerStatus()
        {
            _almevanServerStatusPresenter = _view.ShowAlmevanServerStatus();

            _almevanServerStatusPresenter.Login_Clicked += AlmevanServerStatusPresenter_Login_Clicked;
            _almevanServerStatusPresenter.OpenLibrary_Clicked += AlmevanServerStatusPresenter_OpenLibrary_Clicked;
            _almevanServerStatusPresenter.Logout_Clicked += AlmevanServerStatusPresenter_Logout_Clicked;
        }

        /// <summary>
        /// Returns null when no rules path is configured, or when the file is missing locally and
        /// the server adapter is not in use. When the server is in use, a rules path with no local
        /// file is exported from the document library into the temp folder, and the entry that
        /// export returns is used.
        /// </summary>
        private static OpenSaveEntry GetDefaultDeIdentificationRulesEntry()
        {
            OpenSaveEntry result = null;

            var deIdentificationRulesPath = Almevan.Shared.HL7.UI.Presentation.Context.Instance.DeIdentificationSettingsPath;
            if (!string.IsNullOrEmpty(deIdentificationRulesPath))
            {
                if (File.Exists(deIdentificationRulesPath))
                {
                    result = new OpenSaveEntry(deIdentificationRulesPath);
                }
                else if (Adapter.Instance.UseServer)
                {
                    result = DocumentLibraryUtilProvider.ExportDocumentToLocalFolder(deIdentificationRulesPath, Path.GetTempPath());
                }
            }

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Contract the main window implements: OpenFile_Clicked carries a path in its Object, and each
    /// Show method creates a child control and returns that control's presenter.
    /// </summary>
    public interface IMainView : IBaseView
    {

        #region Events

        event EventHandler<ObjectEventArgs> OpenFile_Clicked;
        #endregion

        #region Public methods

        DeIdentificationControlPresenter ShowDeIdentificationControl();

        AlmevanServerStatusControlPresenter ShowAlmevanServerStatus();
        #endregion
    }
}
