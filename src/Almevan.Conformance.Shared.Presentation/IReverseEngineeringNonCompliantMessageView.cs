/*
 * Contract for the reverse engineering non-compliant message view: it raises OK, tracks whether
 * the first message is displayed, updates a message number, closes itself and hosts a log message
 * list control whose presenter it returns.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringNonCompliantMessageView : IBaseView
	{
		event EventHandler<EventArgs> Ok_Clicked;

		bool FirstMessageDisplayed { get; set; }

		void CloseReverseEngineeringNonCompliantMessage();
		void UpdateMessageNumber(int number);
		Almevan.Shared.HL7.UI.Presentation.LogMessageListControlPresenter ShowLogMessageListControl();
	}
}
