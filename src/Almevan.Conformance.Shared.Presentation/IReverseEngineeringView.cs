/*
 * Top-level reverse engineering view contract. Each Show method puts a child control on screen and
 * returns that control's presenter for the caller to wire up. The view also carries progress text,
 * reports when it closes or when reference loading is cancelled, and can close itself.
 */
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringView : IBaseView
	{
		event EventHandler<EventArgs> HL7ReferenceSelector_LoadingCancel_Clicked;
		event EventHandler<EventArgs> Form_Closed;

		string Progress { get; set; }
		string ProgressDescription { get; set; }

		void CloseReverseEngineering();

		LogReferenceSelectorControlPresenter ShowLogReferenceSelectorControl();
		LogFilterSelectorControlPresenter ShowLogFilterSelectorControl();
		ReverseEngineeringProcessControlPresenter ShowReverseEngineeringProcessControl();
		ReverseEngineeringSendingApplicationFilterControlPresenter ShowSendingApplicationFilterControl();
	}
}
