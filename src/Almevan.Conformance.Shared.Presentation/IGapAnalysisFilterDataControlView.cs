/*
 * Contract for the data part of a gap analysis filter: it raises checked-changed and data-changed
 * events and exposes the GapAnalysisFilterModel for reading and replacing.
 */
using System;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisFilterDataControlView : IBaseView
	{
		event EventHandler<EventArgs> Data_CheckedChanged;
		event EventHandler<EventArgs> Data_DataChanged;
		GapAnalysisFilterModel GapAnalysisFilter { get; set; }
	}
}
