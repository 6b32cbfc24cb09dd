/*
 * Contract between a gap analysis difference control and its presenter. The view reports grid
 * scrolling, current-row changes, split panel resizing and two button clicks as events. The
 * presenter answers with calls that set a scroll position, a panel size or a selected row on the
 * grid that a GapAnalysisDifferenceGridType names. The model can be read and replaced, but the
 * selected field comparison entry can only be read.
 */
using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;
using System.Windows.Forms;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisDifferenceControlView : IBaseView
	{
		event EventHandler<GapAnalysisDifferenceControlScrollEventArgs> Grid_Scroll;
		event EventHandler<GapAnalysisDifferenceControlCurrentRowChangedEventArgs> Grid_CurrentRowChanged;
		event EventHandler<GapAnalysisDifferenceControlSplitPanelSizeChanged> Panel_SizeChanged;
		event EventHandler<EventArgs> RemoveFieldFilter_Clicked;
		event EventHandler<EventArgs> ShowFieldEntriesDifferences_Clicked;

		GapAnalysisDifferences GapAnalysisDifferenceModel { get; set; }
		FieldComparisonEntry SelectedFieldComparisonEntry { get; }

		/// <summary>
		/// Opens a child field table differences view for the given model and hands its presenter
		/// back to the caller.
		/// </summary>
		FieldTableDifferencesPresenter ShowFieldTableDifferences(FieldTableDifferencesModel data);

		/// <summary>
		/// Takes no argument, so the entry it acts on has to come from the view's own selection
		/// rather than from the caller.
		/// </summary>
		void RemoveSelectedFieldComparisonEntry();
		/// <summary>
		/// Sets one value along one orientation only, so horizontal and vertical positions take two
		/// separate calls.
		/// </summary>
		void SetGridScrollPosition(GapAnalysisDifferenceGridType gridType, ScrollOrientation orientation, int value);
		void SetPanelSize(GapAnalysisDifferenceGridType gridType, int width, int height);
		void SetSelectedRow(GapAnalysisDifferenceGridType gridType, int oldRowIndex, int newRowIndex);
	}
}
