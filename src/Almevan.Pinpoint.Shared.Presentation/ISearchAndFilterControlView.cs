/*
 * Defines the contract for the search-and-filter view that a presenter drives. Menu and toolbar
 * actions reach the presenter only as events, and the presenter pushes state back through
 * properties. The dialog-opening methods hand back presenters for the dialogs they show (options,
 * information box, log filter selector and HL7 reference selector). The view extends both
 * IBaseView and IGenericDialogControlView, so implementers must satisfy both contracts.
 */
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;

namespace Almevan.Pinpoint.Shared.Presentation
{
	public interface ISearchAndFilterControlView : IBaseView, IGenericDialogControlView
	{
		// Events
		event EventHandler<EventArgs> MenuFile_DropDownOpening;

		event EventHandler<EventArgs> New_Clicked;

		event EventHandler<EventArgs> OpenMessage_Clicked;

		event EventHandler<EventArgs> OpenSearchAndFilterSettings_Clicked;

		event EventHandler<EventArgs> SaveMessage_Clicked;

		event EventHandler<EventArgs> SaveSearchAndFilterSettings_Clicked;

		event EventHandler<EventArgs> OpenFind_Clicked;

		event EventHandler<EventArgs> OpenReplace_Clicked;

		event EventHandler<EventArgs> MessagePlayer_Clicked;

		event EventHandler<EventArgs> OpenOptions_Clicked;

		event EventHandler<EventArgs> OpenOnlineHelp_Clicked;

		event EventHandler<EventArgs> OpenSendFeedback_Clicked;

		event EventHandler<EventArgs> CheckForUpdate_Clicked;

		event EventHandler<EventArgs> OpenAboutBox_Clicked;

		event EventHandler<EventArgs> HL7ReferenceSelector_LoadingCancel_Clicked;

		/// <summary>
		/// The recent-file events use ObjectEventArgs rather than EventArgs, so they can carry the
		/// chosen entry to the handler.
		/// </summary>
		event EventHandler<ObjectEventArgs> OpenLogFileRecentFile_Clicked;

		event EventHandler<ObjectEventArgs> OpenSearchAndFilterSettingsRecentFile_Clicked;

		// Properties
		bool IsFilterChanged { get; set; }

		/// <summary>
		/// These properties are set-only: the presenter can push these values to the view but
		/// cannot read them back from it.
		/// </summary>
		bool SaveResultEnabled { set; }

		bool ReplaceEnabled { set; }

		LogFilterSelectionModel LogFilterReference { get; set; }
		/// <summary>
		/// The recent-file lists are also write-only, so the presenter must keep its own copy of
		/// any list it needs later.
		/// </summary>
		List<string> LogFileRecentFiles { set; }
		List<string> SearchAndFilterSettingsRecentFiles { set; }

		// Methods
		void CloseParentForm();

		OptionPresenter ShowToolOptionDialog();

		InformationBoxPresenter ShowInformationBox(ToolTipType toolTipType, StringPart[] stringParts);

		void HideInformationBox();
		LogFilterSelectorControlPresenter ShowLogFilterSelector();
		/// <summary>
		/// Unlike the other Show methods, this one takes a LogReferenceSelectionModel, which the
		/// view receives when the selector is opened.
		/// </summary>
		HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data);
	}
}
