/*
 * A narrower, progress-only contract. It takes a list of step names, updates one step by index
 * with a status and descriptions, and reports cancel.
 */
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringProgressControlView : IBaseView
	{
		event EventHandler<EventArgs> Cancel_Clicked;

		#region Properties
		List<string> ProgressStepNames { set; }
		#endregion

		#region Methods
		void UpdateProgressStep(int stepIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition);
		#endregion
	}
}
