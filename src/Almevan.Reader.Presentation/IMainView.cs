/*
 * Defines the main reader window's contract with its presenter: the view raises events for user
 * actions and received arguments, and the presenter answers by setting write-only state and
 * calling methods that close the reader, open dialogs or show the library and server-status
 * controls.
 */
using System;
using System.Collections.Generic;

using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Reader.Presentation
{
	public interface IMainView : IBaseView
	{
		#region Events
		event EventHandler<EventArgs> OpenLibrary_Clicked;
		event EventHandler<EventArgs> Close_Clicked;
		event EventHandler<EventArgs> Quit_Clicked;
		event EventHandler<EventArgs> OpenOptions_Clicked;
		event EventHandler<MenuEntryEventArgs> MenuEntry_Clicked;
		event EventHandler<EventArgs> OpenOnlineHelp_Clicked;
		event EventHandler<EventArgs> OpenSendFeedback_Clicked;
		event EventHandler<EventArgs> CheckForUpdate_Clicked;
		event EventHandler<EventArgs> OpenAboutBox_Clicked;
		event EventHandler<ArgumentsReceivedEventArgs> Arguments_Received;
		#endregion

		#region Properties
		Boolean CloseEnabled { set; }
		List<MenuEntry> MenuEntries_Actions { set; }		
		#endregion

		#region Methods
		void CloseReader();
		void ShowOptions();
		/// <summary>
		/// Returns the presenter of the shown control, so the caller can go on driving it.
		/// </summary>
		DocumentLibraryControlPresenter ShowDocumentLibraryControl();
		AlmevanServerStatusControlPresenter ShowAlmevanServerStatus();
		void UpdateLibraryNameHeader(String name);
		#endregion
	}
}
