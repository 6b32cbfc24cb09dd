/*
 * Contract for the gap analysis result control, which has four parallel member sets, one each for
 * trigger event, segment, field and table comparisons. The view raises filter, close,
 * modification, expanded-panel and difference-filter events. Each comparison kind also raises two
 * action requests: one with GapAnalysisResultActionsNeededEventArgs for entries and one with
 * GridViewActionsNeededEventArgs for tasks. The presenter reads selections and visible columns per
 * kind, and opens child editors and dialogs whose presenters are returned.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisResultControlView : IBaseView
	{
		event EventHandler<EventArgs> Filter_Clicked;
		event EventHandler<EventArgs> Close_Clicked;
		event EventHandler<GapAnalysisModificationEventArgs> Modification_Requested;
		event EventHandler<ObjectEventArgs> ExpandedPanel_Changed;
		event EventHandler<ObjectEventArgs> Difference_FilterClicked;
		/// <summary>
		/// Each comparison kind has both an entry request and a task request, and the two use
		/// different argument types, so a handler written for one cannot be attached to the other.
		/// </summary>
		event EventHandler<GapAnalysisResultActionsNeededEventArgs> TriggerEventEntry_Actions_Needed;
		event EventHandler<GapAnalysisResultActionsNeededEventArgs> SegmentEntry_Actions_Needed;
		event EventHandler<GapAnalysisResultActionsNeededEventArgs> FieldEntry_Actions_Needed;
		event EventHandler<GapAnalysisResultActionsNeededEventArgs> TableEntry_Actions_Needed;
		event EventHandler<GridViewActionsNeededEventArgs> TriggerEventTask_Actions_Needed;
		event EventHandler<GridViewActionsNeededEventArgs> SegmentTask_Actions_Needed;
		event EventHandler<GridViewActionsNeededEventArgs> FieldTask_Actions_Needed;
		event EventHandler<GridViewActionsNeededEventArgs> TableTask_Actions_Needed;
		GapAnalysisModel GapAnalysisData { get; set; }
		/// <summary>
		/// Each kind exposes its selection as a read-only array of int indexes rather than as entry
		/// objects.
		/// </summary>
		int[] SelectedTriggerEventComparisonIndexes { get; }
		int[] SelectedSegmentComparisonIndexes { get; }
		int[] SelectedFieldComparisonIndexes { get; }
		int[] SelectedTableComparisonIndexes { get; }
		/// <summary>
		/// Visible columns per kind are a HashSet&lt;string&gt;, so a column is looked up by name
		/// and a repeated name counts once.
		/// </summary>
		HashSet<string> TriggerEventVisibleColumns { get; }
		HashSet<string> SegmentVisibleColumns { get; }
		HashSet<string> FieldVisibleColumns { get; }
		HashSet<string> TableVisibleColumns { get; }
		GapAnalysisFilterControlPresenter ShowGapAnalysisFilter();
		/// <summary>
		/// ShowLogFilterSelector and ShowLogFilterSelectorControl return the same presenter type;
		/// CloseLogFilterSelector is the only close call for either.
		/// </summary>
		LogFilterSelectorControlPresenter ShowLogFilterSelector();
		LogFilterSelectorControlPresenter ShowLogFilterSelectorControl();
		ProfileEditorControlPresenter ShowProfileEditor(String title);
		LibraryEditorPresenter ShowLibraryEditor();
		TableEditorPresenter ShowTableEditor();
		FieldTableDifferencesPresenter ShowFieldTableDifferences(FieldTableDifferencesModel data);
		GapAnalysisDifferenceFilterControlPresenter ShowGapAnalysisDifferenceFilter(string title);
		void CloseLogFilterSelector();
		/// <summary>
		/// RefreshGrid and SetPanelVisible pick their grid with GapAnalysisDifferenceGridType, the
		/// same type the difference control's Set methods use.
		/// </summary>
		void RefreshGrid(GapAnalysisDifferenceGridType gridType);
		void UpdateSpecificationNames();
		void UpdateSpecificationStatus();
		void SetPanelVisible(GapAnalysisDifferenceGridType gapAnalysisDifferenceGridType);
		/// <summary>
		/// Takes the same HashSet&lt;string&gt; shape that the visible-column getters return,
		/// selected by SpecificationFilterType.
		/// </summary>
		void SetColumnsVisibility(SpecificationFilterType specificationFilterType, HashSet<string> visibleColumns);
		FieldLengthAndUsageComparisonControlPresenter ShowFieldLengthAndUsageComparisonControl();
	}
}
