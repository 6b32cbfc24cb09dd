/*
 * Runs the main window. Once a view registers, it shows the scenario editor and, depending on a
 * setting, the server status panel. The status panel's login, open-library and logout clicks are
 * forwarded to the editor presenter. The editor then gets either the suite named by the first
 * start-up argument or a new suite. UnregisterView detaches those three handlers so the status
 * presenter stops calling back into this object; exceptions from registration and the handlers go
 * to ManageException.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.Test.BusinessObject.Util;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Test.Presentation
{
    public class MainPresenter : PresenterBase
    {
        #region Fields

        private IMainView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Set only after base registration succeeds with a non-null view; ParseArguments and the
        /// click handlers check it for null before use.
        /// </summary>
        private ScenarioEditorControlPresenter _scenarioEditorPresenter;
        /// <summary>
        /// Stays null unless the AlwaysDisplayAlmevanServerStatus setting is true, and
        /// UnregisterView relies on that to skip unsubscribing.
        /// </summary>
        private AlmevanServerStatusControlPresenter _almevanServerStatusPresenter;

        #endregion

        #region Public Methods

        public void RegisterView(IMainView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration decides whether to go on; when it returns false, nothing
                // is shown, wired or parsed.
                if (base.RegisterView(view, resourceManager, true))
                {
                    if (view != null)
                    {
                        _view = view;
                        _resourceManager = resourceManager;

                        // The editor presenter must be obtained before ParseArguments runs,
                        // because ParseArguments does nothing when it is null.
                        _scenarioEditorPresenter = _view.ShowScenarioEditor();
                        // The status panel and its three click subscriptions exist only when this
                        // setting is true.
                        if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.AlwaysDisplayAlmevanServerStatus, false, false))
                        {
                            _almevanServerStatusPresenter = _view.ShowAlmevanServerStatus();
                            _almevanServerStatusPresenter.Login_Clicked += AlmevanServerStatusPresenter_Login_Clicked;
                            _almevanServerStatusPresenter.OpenLibrary_Clicked += AlmevanServerStatusPresenter_OpenLibrary_Clicked;
                            _almevanServerStatusPresenter.Logout_Clicked += AlmevanServerStatusPresenter_Logout_Clicked;
                        }

                        ParseArguments(ApplicationContext.Instance.StartApplicationArgs);

                        ShowDidYouKnow();
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemException, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Null when the status panel was never shown, so there are no handlers to detach.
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

        #endregion

        #region Event Handlers

        /// <summary>
        /// Each of the three handlers forwards one status-panel click to the matching editor action
        /// and reports failures through ManageException, so exceptions do not propagate back to the
        /// raising presenter.
        /// </summary>
        private void AlmevanServerStatusPresenter_Login_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scenarioEditorPresenter?.Login();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemException, ex);
            }
        }

        private void AlmevanServerStatusPresenter_OpenLibrary_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scenarioEditorPresenter?.OpenLibrary();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemException, ex);
            }
        }

        private void AlmevanServerStatusPresenter_Logout_Clicked(object sender, EventArgs e)
        {
            try
            {
                _scenarioEditorPresenter?.Logout();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SystemException, ex);
            }
        }

        private void ParseArguments(string[] args)
        {
            if (_scenarioEditorPresenter != null)
            {
                // Only the first argument is used: with one or more arguments, args[0] is
                // classified as a file name; with none, a new suite is created.
                if (args.Length > 0)
                {
                    string suiteFilename = args[0];
                    var docSubType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(suiteFilename);

                    // A ScenarioSuite name opens directly; a CheckUp name opens only if
                    // ScenarioSuiteUtil also confirms it is a suite. Any other type opens nothing
                    // and creates no new suite.
                    if (docSubType == DocumentPackageType.ScenarioSuite ||
                        (docSubType == DocumentPackageType.CheckUp && ScenarioSuiteUtil.IsScenarioSuite(suiteFilename)))
                    {
                        _scenarioEditorPresenter.OpenSuite(new OpenSaveEntry(suiteFilename));
                    }
                }
                else
                {
                    _scenarioEditorPresenter
                        .CreateNewSuite(null);
                }
            }
        }

        #endregion
    }
}
