/*
 * Contract for the gap analysis difference filter dialog. On top of the IGenericDialogControlView
 * members, it raises events for adding filters, deleting all filters, picking a default template,
 * OK, Cancel, switching to advanced mode and requesting criteria data. It also exposes the filter
 * model, the current filter entry and the advanced-mode flag.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisDifferenceFilterControlView : IBaseView, IGenericDialogControlView
	{
		event EventHandler<EventArgs> AddFilter_Clicked;
		event EventHandler<EventArgs> DeleteAllFilters_Clicked;
		event EventHandler<ObjectEventArgs> DefaultTemplate_Selected;
		event EventHandler<EventArgs> OK_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> AdvancedMode_Clicked;
		event EventHandler<FilterCriteriaDataDomainNeededEventArgs> CriteriaDataDomain_Needed;


		GapAnalysisDifferenceFilterModel GapAnalysisDifferenceFilterModel { get; set; }
		GapAnalysisDifferenceFilterEntryModel CurrentFilter { get; }
		bool AdvancedMode { get; set; }
		/// <summary>
		/// Write-only: the presenter supplies the templates as key and value string pairs and
		/// cannot read them back from the view.
		/// </summary>
		List<KeyValuePair<string, string>> DefaultTemplates { set; }

		
	}
}
