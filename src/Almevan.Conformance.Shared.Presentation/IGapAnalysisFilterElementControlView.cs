/*
 * Contract for the element part of a gap analysis filter. Selection changes and the segment-level
 * and field-level select-all and unselect-all clicks all carry
 * GapAnalysisElementsSelectionChangedEventArgs. Checked and data changes carry plain EventArgs
 * instead.
 */
using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisFilterElementControlView : IBaseView
	{
		event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Elements_SelectionChanged;
		event EventHandler<EventArgs> Element_CheckedChanged;
		event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Segment_SelectAllClicked;
		event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Segment_UnselectAllClicked;
		event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Field_SelectAllClicked;
		event EventHandler<GapAnalysisElementsSelectionChangedEventArgs> Field_UnselectAllClicked;
		event EventHandler<EventArgs> Elements_DataChanged;
		GapAnalysisFilterModel GapAnalysisFilter { get; set; }
		/// <summary>
		/// Takes no argument and returns nothing, so any state it works from lives in the view.
		/// </summary>
		void ManageChkSelectAllElement();
	}
}
