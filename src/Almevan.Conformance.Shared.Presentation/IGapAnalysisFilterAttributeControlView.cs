/*
 * Contract for the attribute part of a gap analysis filter. The view raises data-changed,
 * select-all, unselect-all and selection-changed events. The presenter sets the specification
 * filter type, both profile names and the filter model, and can also select or unselect every
 * attribute directly.
 */
using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisFilterAttributeControlView : IBaseView
	{
		event EventHandler<EventArgs> GapAnalysisFilter_DataChanged;
		event EventHandler<EventArgs> Attributes_SelectAllClicked;
		event EventHandler<EventArgs> Attributes_UnselectAllClicked;
		event EventHandler<EventArgs> Attributes_SelectionChanged;
		SpecificationFilterType SpecificationFilterType { get; set; }
		/// <summary>
		/// Write-only, like ComparedProfileName, so both names are display input that cannot be
		/// read back from the view.
		/// </summary>
		String ReferenceProfileName { set; }
		String ComparedProfileName { set; }
		GapAnalysisFilterModel GapAnalysisFilter { get; set; }
		void SelectAllAttributes();
		void UnselectAllAttributes();
	}
}
