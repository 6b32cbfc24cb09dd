using System;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Workgroup.Presentation
{
    /// <summary>
    /// Defines a 'Main' presenter.
    /// </summary>
    public class MainPresenter : PresenterBase
    {
        private const string ONLINE_HELP_URL = "https://docs.example/help-center/v3/workgroup/";

        private IMainView _view;
        private System.Resources.ResourceManager _resourceManager;
        private DocumentLibraryAndInterfaceViewControlPresenter _documentLibraryAndInterfaceViewControlPresenter;
        private AlmevanServerStatusControlPresenter _almevanServerStatusPresenter;

        /// <summary>
        /// Method used to register a view
        /// </summary>
        /// <param name="view">The View to register</param>
        /// <param name="resourceManager">Resources associated to the view.</param>
        public void RegisterView(IMainView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                if (base.RegisterView(view, resourceManager, true) && base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Quit_Clicked += View_Quit_Clicked;
                    _view.Arguments_Received += View_Arguments_Received;
                    bool autoConnect = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.AutoLoginDisabled, false);
                    bool useServer = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.UseServer_v3_5, true);

                    if (!ServerAdapter.Adapter.Instance.UseServer && useServer && !autoConnect)
                    {
                        ServerAdapter.Adapter.Instance.SetUseServer(true);
                    }
                    ShowDocumentLibraryAndInterfaceView();
                    ShowAlmevanServerMenu();
                    ShowDidYouKnow();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// This method unregisters a view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.Quit_Clicked -= View_Quit_Clicked;
                    this._view.Arguments_Received -= View_Arguments_Received;
                }

                if (_documentLibraryAndInterfaceViewControlPresenter != null)
                {
                    _documentLibraryAndInterfaceViewControlPresenter.OpenOnlineHelp_Clicked -= DocumentLibraryAndInterfaceViewControlPresenter_OpenOnlineHelp_Clicked;
                    _documentLibraryAndInterfaceViewControlPresenter.Quit_Clicked -= DocumentLibraryAndInterfaceViewControlPresenter_Quit_Clicked;
                }

                if (this._almevanServerStatusPresenter != null)
                {
                    _almevanServerStatusPresenter.Login_Clicked -= AlmevanServerStatusPresenterLoginClicked;
                    _almevanServerStatusPresenter.Logout_Clicked -= AlmevanServerStatusPresenterLogoutClicked;
                    _almevanServerStatusPresenter.OpenLibrary_Clicked -= AlmevanServerStatusPresenterOpenLibraryClicked;
                    _almevanServerStatusPresenter.ManageLibrary_Clicked -= AlmevanServerStatusPresenterManageLibraryClicked;
                }
            }
            catch
            {
                // To remove warning message.
            }
        }

        #region Main view events

        /// <summary>
        /// Send a close request if the quit button has been pressed in the view.
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                CloseWorkgroup();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Open a document if the view received a new argument in its command line
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void View_Arguments_Received(object sender, ArgumentsReceivedEventArgs e)
        {
            try
            {
                if (_documentLibraryAndInterfaceViewControlPresenter != null && e != null)
                {
                    _documentLibraryAndInterfaceViewControlPresenter.ParseArguments(e.Args);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Open the online help.
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void DocumentLibraryAndInterfaceViewControlPresenter_OpenOnlineHelp_Clicked(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(ONLINE_HELP_URL);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Send a close request if the quit button has been pressed in the view.
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void DocumentLibraryAndInterfaceViewControlPresenter_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                CloseWorkgroup();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Login event
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void AlmevanServerStatusPresenterLoginClicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryAndInterfaceViewControlPresenter.Login();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Logout event
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void AlmevanServerStatusPresenterLogoutClicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryAndInterfaceViewControlPresenter.LogoutAndClose();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Open library event
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void AlmevanServerStatusPresenterOpenLibraryClicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryAndInterfaceViewControlPresenter.OpenLibrary();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }

        /// <summary>
        /// Manage library event
        /// </summary>
        /// <param name="sender">Contemporary context of the current event.</param>
        /// <param name="e">Event argument.</param>
        private void AlmevanServerStatusPresenterManageLibraryClicked(object sender, EventArgs e)
        {
            try
            {
                _documentLibraryAndInterfaceViewControlPresenter.ManageLibrary();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.SimpleLog, ex);
            }
        }
        #endregion

        #region Methods that manage the view's controls

        /// <summary>
        /// Close the application workgroup.
        /// </summary>
        private void CloseWorkgroup()
        {
            if (_documentLibraryAndInterfaceViewControlPresenter == null ||
                _documentLibraryAndInterfaceViewControlPresenter.Close())
            {
                _view.CloseWorkgroup();
            }
        }

        /// <summary>
        /// Show the view that displays and manages the document library
        /// </summary>
        private void ShowDocumentLibraryAndInterfaceView()
        {
            if (_documentLibraryAndInterfaceViewControlPresenter == null)
            {
                _documentLibraryAndInterfaceViewControlPresenter = _view.ShowDocumentLibraryAndInterfaceViewControl();
                _documentLibraryAndInterfaceViewControlPresenter.OpenOnlineHelp_Clicked += DocumentLibraryAndInterfaceViewControlPresenter_OpenOnlineHelp_Clicked;
                _documentLibraryAndInterfaceViewControlPresenter.Quit_Clicked += DocumentLibraryAndInterfaceViewControlPresenter_Quit_Clicked;
            }
            _documentLibraryAndInterfaceViewControlPresenter.DisplayData();
        }

        /// <summary>
        /// Show the View to manage the user connection
        /// </summary>
        private void ShowAlmevanServerMenu()
        {
            if (_almevanServerStatusPresenter == null)
            {
                _almevanServerStatusPresenter = _view.ShowAlmevanServerStatus();
                _almevanServerStatusPresenter.Login_Clicked += AlmevanServerStatusPresenterLoginClicked;
                _almevanServerStatusPresenter.Logout_Clicked += AlmevanServerStatusPresenterLogoutClicked;
                _almevanServerStatusPresenter.OpenLibrary_Clicked += AlmevanServerStatusPresenterOpenLibraryClicked;
                _almevanServerStatusPresenter.ManageLibrary_Clicked += AlmevanServerStatusPresenterManageLibraryClicked;
            }
        }
        #endregion
    }
}
