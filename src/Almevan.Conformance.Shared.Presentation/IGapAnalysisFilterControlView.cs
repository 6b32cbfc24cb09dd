/*
 * Contract for the gap analysis filter container. It raises Apply and expanded-panel events and
 * holds the filter model. It creates the element, attribute and data child controls and returns
 * each child's presenter to the caller.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisFilterControlView : IBaseView
	{
		event EventHandler<EventArgs> Apply_Clicked;
		event EventHandler<ObjectEventArgs> ExpandedPanel_Changed;
		GapAnalysisFilterModel GapAnalysisFilter { get; set; }
		GapAnalysisFilterElementControlPresenter ShowGapAnalysisFilterElementControl();

		/// <summary>
		/// The specification filter type chooses which attribute control is shown;
		/// SetAttributeTabVisible takes the same type.
		/// </summary>
		GapAnalysisFilterAttributeControlPresenter ShowGapAnalysisFilterAttributeControl(SpecificationFilterType specificationFilterType);

		GapAnalysisFilterDataControlPresenter ShowGapAnalysisFilterDataControl();

		void SetAttributeTabVisible(SpecificationFilterType specificationFilterType);
	}
}
