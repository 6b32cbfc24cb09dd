/*
 * Contract between a reverse engineering process control and the code that drives it. The view
 * raises events for user actions: browsing, moving back and forward, cancelling, changing options,
 * and adding or deleting message flow identification fields. The driver answers by pushing state
 * through the set-only properties and the progress methods. Options that also have getters can be
 * read back to learn the settings chosen in the control.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringProcessControlView : IBaseView
	{
		event EventHandler<EventArgs> SpecificationName_Changed;
		event EventHandler<EventArgs> Browse_Clicked;
		event EventHandler<EventArgs> Previous_Clicked;
		event EventHandler<EventArgs> Next_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> Options_Changed;
		event EventHandler<EventArgs> AddMessageFlowIdentificationField_Clicked;
		event EventHandler<ObjectEventArgs> DeleteMessageIdentificationField_Clicked;
		event EventHandler<EventArgs> DeleteMessageIdentificationFields_Clicked;

		#region Properties
		/// <summary>
		/// These enablement and text properties are set-only, so the view cannot report them back.
		/// Callers must keep their own record of what they set.
		/// </summary>
		bool CancelEnabled { set; }
		bool PreviousEnabled { set; }
		bool NextEnabled { set; }
		bool ProcessEnabled { set; }
		bool OptionsChoiceEnabled { set; get; }
		bool SaveSpecificationEnabled { set; }
		string NextText { set; }
		string ProcessText { set; }

		ReverseEngineeringStep FieldAnalysisType { set; get; }
		bool GenerateNewTableWithContent { set; get; }
		bool OverrideFieldLength { set; get; }
		bool OverrideFieldUsage { set; get; }
		bool OverrideFieldMax { set; get; }
		bool CollectMessageFlows { set; get; }

		ReverseEngineeringModel ReverseEngineering { set; get; }

		bool ProgressEnabled { set; }
		string Progress { get; set; }
		List<string> ProgressStepNames { set; }

		MessageFlowIdentificationModel MessageFlowIdentification { set; get; }
		#endregion

		#region Methods
		ReverseEngineeringDataTypeSelectionModel ShowReverseEngineeringDataTypeSelector(ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelection);
		OpenSaveLibraryItemPresenter ShowOpenSaveLibraryItem(string title);
		void UpdateProgressHeader(string step, string total);
		/// <summary>
		/// stepIndex is a position, so callers must keep it consistent with the step list given
		/// through ProgressStepNames or built up with AddStep.
		/// </summary>
		void UpdateProgressStep(int stepIndex, ProgressTrackerStepStatus status, string description, string descriptionPosition);
		void UpdateProgressElement(string element, string position);
		void AddStep(ProgressTrackerStepStatus status, string name);
		#endregion
	}
}
