/*
 * View contract for a sending-application filter. It holds the reverse engineering model, exposes
 * the chosen sending and receiving applications as a read-only set, and raises cancel and
 * navigation events.
 */
using Almevan.Shared.HL7;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringSendingApplicationFilterControlView : IBaseView
	{
		ReverseEngineeringModel ReverseEngineeringModel { get; set; }

		HashSet<SendingAndReceivingApplication> SelectedSendingAndReceivingApplications { get; }

		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> Previous_Clicked;
		event EventHandler<EventArgs> Next_Clicked;
	}
}
