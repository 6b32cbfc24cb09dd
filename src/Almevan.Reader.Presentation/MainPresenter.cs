/*
 * Presents the reader's main window. Registration wires the view's menu events and shows the
 * document library control as read-only. It adds a server status control when cache mode is
 * enabled, then either opens the file named by the first startup argument or lets the library
 * control show its default data, and finally shows the did-you-know. Most menu actions go to the
 * library presenter, whose own events update the close state, the action menu and the library
 * header, or close the reader. Adapter connection changes are moved onto the UI thread and, once
 * connected, make the library editable.
 */
using System;
using System.Diagnostics;
using System.Resources;

using Almevan.Conformance.Shared.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Reader.Presentation
{
	public class MainPresenter : PresenterBase
	{
		#region Constants
		private const String ONLINE_HELP_URL = "http://docs.example/help-center/v3/reader/";
		#endregion

		#region Delegates

		/// <summary>
		/// Lets UpdateConnectionStatus hand itself to the view's InvokeMethod.
		/// </summary>
		protected delegate void UpdateConnectionStatusDelegate();

		#endregion

		#region Variables

		private IMainView _view = null;
		private ResourceManager _resourceManager = null;
		private DocumentLibraryControlPresenter _documentLibraryControlPresenter = null;
		/// <summary>
		/// Created only when cache mode is enabled and null otherwise; UnregisterView checks for
		/// that.
		/// </summary>
		private AlmevanServerStatusControlPresenter _almevanServerStatusPresenter;

		#endregion

		#region Methods

		public void RegisterView(IMainView view, ResourceManager resourceManager)
		{
			try
			{
				// Register basic view and check if view has already been registered
				Boolean notAlreadyRegistered = base.RegisterView(view, resourceManager, true);

				#region Events from Reader Adapter

				// Connection changes can be raised on another thread; UpdateConnectionStatus moves
				// that work onto the view's thread.
				Adapter.Instance.ConnectionStatusChanged += Adapter_ConnectionStatusChanged;

				#endregion

				if (notAlreadyRegistered && view != null)
				{
					_view = view;
					_resourceManager = resourceManager;

					#region Events from _view

					_view.Arguments_Received += View_Arguments_Received;
					_view.OpenLibrary_Clicked += View_OpenLibrary_Clicked;
					_view.Close_Clicked += View_Close_Clicked;
					_view.Quit_Clicked += View_Quit_Clicked;
					_view.OpenOptions_Clicked += View_OpenOptions_Clicked;
					_view.MenuEntry_Clicked += View_MenuEntry_Clicked;
					_view.OpenOnlineHelp_Clicked += View_OpenOnlineHelp_Clicked;
					_view.OpenSendFeedback_Clicked += View_OpenSendFeedback_Clicked;
					_view.CheckForUpdate_Clicked += View_CheckForUpdate_Clicked;
					_view.OpenAboutBox_Clicked += View_OpenAboutBox_Clicked;

					#endregion

					#region Show Child Control Presenters

					_documentLibraryControlPresenter = _view.ShowDocumentLibraryControl();
					_documentLibraryControlPresenter.AvailableAction_Changed += DocumentLibraryControlPresenter_AvailableAction_Changed;
					_documentLibraryControlPresenter.CurrentLibrary_Changed += DocumentLibraryControlPresenter_CurrentLibrary_Changed;
					_documentLibraryControlPresenter.Quit_Clicked += DocumentLibraryControlPresenter_Quit_Clicked;
					// Starts read-only; UpdateConnectionStatus lifts this once the adapter reports
					// a connection.
					_documentLibraryControlPresenter.IsReadOnly = true;

					if (ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<Boolean>(AppSettingType.EnableCacheMode, false, false))
					{
						_almevanServerStatusPresenter = _view.ShowAlmevanServerStatus();
						_almevanServerStatusPresenter.Login_Clicked += AlmevanServerStatusPresenter_Login_Clicked;
						_almevanServerStatusPresenter.OpenLibrary_Clicked += AlmevanServerStatusPresenter_OpenLibrary_Clicked;
						_almevanServerStatusPresenter.Logout_Clicked += AlmevanServerStatusPresenter_Logout_Clicked;
					}
					#endregion

					// The default display is skipped when ParseArguments opened a library or a
					// specification from the startup arguments.
					if (!ParseArguments(ApplicationContext.Instance.StartApplicationArgs))
					{
						_documentLibraryControlPresenter.DisplayData();
					}

					ShowDidYouKnow();
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		public void UnregisterView()
		{
			// Any failure while detaching is swallowed by the empty catch below, so unregistering
			// never throws to the caller.
			try
			{
				if (_view != null)
				{
					#region Events from _view

					_view.Arguments_Received -= View_Arguments_Received;
					_view.OpenLibrary_Clicked -= View_OpenLibrary_Clicked;
					_view.Close_Clicked -= View_Close_Clicked;
					_view.Quit_Clicked -= View_Quit_Clicked;
					_view.OpenOptions_Clicked -= View_OpenOptions_Clicked;
					_view.MenuEntry_Clicked -= View_MenuEntry_Clicked;
					_view.OpenOnlineHelp_Clicked -= View_OpenOnlineHelp_Clicked;
					_view.OpenSendFeedback_Clicked -= View_OpenSendFeedback_Clicked;
					_view.CheckForUpdate_Clicked -= View_CheckForUpdate_Clicked;
					_view.OpenAboutBox_Clicked -= View_OpenAboutBox_Clicked;

					#endregion
				}

				if (_documentLibraryControlPresenter != null)
				{
					#region Events from Document Library Control Presenter

					_documentLibraryControlPresenter.AvailableAction_Changed -= DocumentLibraryControlPresenter_AvailableAction_Changed;
					_documentLibraryControlPresenter.CurrentLibrary_Changed -= DocumentLibraryControlPresenter_CurrentLibrary_Changed;
					_documentLibraryControlPresenter.Quit_Clicked -= DocumentLibraryControlPresenter_Quit_Clicked;
					// The child is unregistered and the field cleared. The null checks and ?.
					// calls in the handlers cover events that still arrive afterwards.
					_documentLibraryControlPresenter.UnregisterView();

					_documentLibraryControlPresenter = null;

					#endregion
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
				// Do Nothing
			}
		}

		#endregion

		#region Events

		#region from View

		private void View_Arguments_Received(object sender, ArgumentsReceivedEventArgs e)
		{
			try
			{
				// Arguments delivered by the view go through the same parsing as the startup
				// arguments. The result is ignored, so nothing else is shown when they name no
				// file.
				ParseArguments(e.Args);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_OpenLibrary_Clicked(object sender, EventArgs e)
		{
			try
			{
				if (_documentLibraryControlPresenter != null)
				{
					_documentLibraryControlPresenter.OpenLocalLibrary();
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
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
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_Quit_Clicked(object sender, EventArgs e)
		{
			try
			{
				// With a library presenter the quit goes through it, and its Quit_Clicked event
				// closes the reader; without one the reader closes directly.
				if (_documentLibraryControlPresenter != null)
				{
					_documentLibraryControlPresenter.Quit();
				}
				else
				{
					_view.CloseReader();
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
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
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_MenuEntry_Clicked(object sender, MenuEntryEventArgs e)
		{
			try
			{
				if (_documentLibraryControlPresenter != null)
				{
					_documentLibraryControlPresenter.PerformAction(e);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_OpenOnlineHelp_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Process.Start with an address hands it to the shell, which opens it with the
				// system's default handler; failures are reported like other errors.
				Process.Start(ONLINE_HELP_URL);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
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
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_CheckForUpdate_Clicked(object sender, EventArgs e)
		{
			try
			{
				CheckForUpdate(true);
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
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
				base.ManageException(ErrorType.Error, ex);
			}
		}

		#endregion

		#region from Document Library Control Presenter

		private void DocumentLibraryControlPresenter_AvailableAction_Changed(object sender, ConformanceAvailableActionEventArgs e)
		{
			try
			{
				// Copies the library presenter's available actions onto the window: the close
				// state and the action menu entries.
				_view.CloseEnabled = e.CloseEnabled;
				_view.MenuEntries_Actions = e.MenuEntries;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void DocumentLibraryControlPresenter_CurrentLibrary_Changed(object sender, ObjectEventArgs e)
		{
			try
			{
				String libraryFileName = e.Object as String;

				// A null or non-string object leaves the header unchanged.
				if (libraryFileName != null)
				{
					_view.UpdateLibraryNameHeader(libraryFileName);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void DocumentLibraryControlPresenter_Quit_Clicked(object sender, EventArgs e)
		{
			try
			{
				_view.CloseReader();
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}
		#endregion

		#region Adapter event

		private void Adapter_ConnectionStatusChanged(object sender, EventArgs e)
		{
			try
			{
				UpdateConnectionStatus();
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		#endregion
		#region AlmevanServerStatusPresenter
		private void AlmevanServerStatusPresenter_Login_Clicked(object sender, EventArgs e)
		{
			try
			{
				// The ?. call skips the action once UnregisterView has cleared the library
				// presenter.
				_documentLibraryControlPresenter?.Login();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void AlmevanServerStatusPresenter_OpenLibrary_Clicked(object sender, EventArgs e)
		{
			try
			{
				_documentLibraryControlPresenter?.OpenServerLibrary();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void AlmevanServerStatusPresenter_Logout_Clicked(object sender, EventArgs e)
		{
			try
			{
				_documentLibraryControlPresenter?.Logout();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
		#endregion

		#endregion

		#region Private Methods
		private Boolean ParseArguments(String[] args)
		{
			// Only the first argument is considered; a missing library presenter or null or empty
			// args return false.
			if (_documentLibraryControlPresenter != null && args != null && args.Length > 0)
			{
				String argFile = args[0];
				// Check if it's a library, if it's not the firstone, we suppose that it's a supported data file
				DocumentPackageType documentType = DocumentPackageTypeUtil.GetDocumentPackageTypeFromName(argFile);

				// A document library, or an XML file that Library.IsLibraryFile recognises as one,
				// opens as a local library. Example: args holding one library XML path comes here
				// and returns true, so no default display follows.
				if (documentType == DocumentPackageType.DocumentLibrary || (documentType == DocumentPackageType.Xml && Library.IsLibraryFile(argFile)))
				{
					_documentLibraryControlPresenter.OpenLocalLibrary(argFile);
					return true;
				}
				else
				{
					if (documentType == DocumentPackageType.Xml)
					{
						// Any other XML file opens as a stand-alone specification, which also
						// returns true.
						_documentLibraryControlPresenter.OpenStandAloneSpecification(argFile, true);
						return true;
					}
					else
					{
						// Other types are not opened, except a conformance profile, which is
						// opened from its file name.
						if (documentType == DocumentPackageType.ConformanceProfileXml)
						{
							_documentLibraryControlPresenter.OpenProfileXmlFromFileName(argFile);
						}
					}
				}
			}
			return false;
		}
		public override void UpdateConnectionStatus()
		{
			if (_view != null)
			{
				// Handle update to the UI thread.
				if (_view.InvokeMethodRequired)
				{
					// Re-enters this method on the view's thread. The second call finds
					// InvokeMethodRequired false and takes the else branch.
					_view.InvokeMethod(new UpdateConnectionStatusDelegate(UpdateConnectionStatus));
				}
				else
				{
					try
					{
						// Only a connected adapter changes anything: the library becomes editable
						// and the header shows the library name stored in the settings.
						if (Adapter.Instance.IsConnected)
						{
							_documentLibraryControlPresenter.IsReadOnly = false;
							String libraryFileName = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.LibraryName);
							_view.UpdateLibraryNameHeader(libraryFileName);
						}
					}
					catch (Exception ex)
					{
						// Errors here are only logged, not shown to the user.
						ErrorUtil.LogError(ex);
					}
				}
			}
		}
		#endregion
	}
}
