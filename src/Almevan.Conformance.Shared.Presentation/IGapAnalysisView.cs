/*
 * Contract for the main gap analysis window. It raises menu events for file handling, recent
 * files, comparison settings toggles, filter import and export, and cancelling a load. The
 * presenter drives it mostly through write-only state such as menu visibility, save enablement and
 * recent file lists. Several dialogs come in Show and Close pairs, where Show returns the dialog's
 * presenter and Close takes no argument, so the view itself keeps the dialog it closes.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisView : IBaseView
	{
		event EventHandler<EventArgs> MenuFile_DropDownOpening;
		event EventHandler<EventArgs> NewGapAnalysis_Clicked;
		event EventHandler<EventArgs> OpenGapAnalysis_Clicked;
		event EventHandler<EventArgs> SaveGapAnalysis_Clicked;
		event EventHandler<EventArgs> SaveAsGapAnalysis_Clicked;
		event EventHandler<EventArgs> SaveAll_Clicked;
		event EventHandler<EventArgs> SaveReport_Clicked;
		/// <summary>
		/// SaveSpecification_Clicked and the two recent-file clicks carry ObjectEventArgs, so the
		/// chosen item travels in the event argument rather than in view state.
		/// </summary>
		event EventHandler<ObjectEventArgs> SaveSpecification_Clicked;
		event EventHandler<ObjectEventArgs> RecentFile_Clicked;
		event EventHandler<EventArgs> Quit_Clicked;
		event EventHandler<EventArgs> CancelLoading_Clicked;
		event EventHandler<EventArgs> SyncColumnsWithAttributes_Changed;
		event EventHandler<EventArgs> ConfigureFilterElement_Clicked;
		event EventHandler<EventArgs> ConfigureGapSettings_Clicked;
		event EventHandler<EventArgs> SendingApplication_Clicked;
		event EventHandler<EventArgs> IgnoreCase_Clicked;
		event EventHandler<EventArgs> UseFuzzyMatching_Clicked;
		event EventHandler<EventArgs> UseStrictUsageComparison_Clicked;
		event EventHandler<EventArgs> FiltersImport_Clicked;
		event EventHandler<EventArgs> FiltersExport_Clicked;
		event EventHandler<ObjectEventArgs> RecentGapAnalysisFiltersFile_Clicked;

		/// <summary>
		/// Every property here is write-only except Progress and GapAnalysisData, which can also be
		/// read back.
		/// </summary>
		bool MenuVisible { set; }
		string Progress { get; set; }
		GapAnalysisModel GapAnalysisData { get; set; }
		bool SaveGapAnalysisEnabled { set; }
		bool SaveProfilesEnabled { set; }
		/// <summary>
		/// Each recent list is replaced as a whole List&lt;string&gt; on every set.
		/// </summary>
		List<string> RecentFiles { set; }
		List<string> RecentGapAnalysisFiltersFiles { set; }

		void CloseGapAnalysis();
		LogReferenceSelectorControlPresenter ShowLogReferenceSelectorControl();
		GapAnalysisResultControlPresenter ShowGapAnalysisResultControl();
		/// <summary>
		/// Pairs with CloseReverseEngineeringProgress; the sending system, gap settings and filter
		/// element dialogs follow the same Show and Close pattern, but the filters selector has no
		/// close call here.
		/// </summary>
		ReverseEngineeringProgressControlPresenter ShowReverseEngineeringProgress(string formTitle);
		void CloseReverseEngineeringProgress();
		/// <summary>
		/// Built from a ToolTipType and an array of StringPart; HideInformationBox takes no
		/// argument.
		/// </summary>
		InformationBoxPresenter ShowInformationBox(ToolTipType toolTipType, StringPart[] stringParts);
		void HideInformationBox();
		SendingSystemSpecificationPresenter ShowSendingSystemSpecificationDialog(string formTitle);
		void CloseSendingSystemSpecificationDialog();
		ConfigureGapSettingsPresenter ShowConfigureGapSettingsDialog(string formTitle);
		void CloseConfigureGapSettingsDialog();
		ConfigureFilterElementPresenter ShowConfigureFilterElementDialog(string formTitle);
		void CloseConfigureFilterElementDialog();
		GapAnalysisFiltersSelectorControlPresenter ShowGapAnalysisFiltersSelector(string formTitle);
	}
}
