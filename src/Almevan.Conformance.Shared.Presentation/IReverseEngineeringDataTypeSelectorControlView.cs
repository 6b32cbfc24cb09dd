/*
 * Contract for the reverse engineering data type selector. It raises new-data-type, view-messages
 * and OK events and holds the selection model and the data type list. It can open the
 * non-compliant message view or the data type creator, returning each one's presenter.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IReverseEngineeringDataTypeSelectorControlView : IBaseView
	{
		event EventHandler<EventArgs> NewDataType_Clicked;
		event EventHandler<EventArgs> ViewMessages_Clicked;
		event EventHandler<EventArgs> Ok_Clicked;

		ReverseEngineeringDataTypeSelectionModel ReverseEngineeringDataTypeSelection { get; set; }
		/// <summary>
		/// Read-only to the presenter, so the value comes from the view.
		/// </summary>
		bool DontAskMeAgain { get; }
		/// <summary>
		/// Written as a List of string-to-int KeyValuePair entries, so unlike a dictionary the same
		/// string may appear more than once.
		/// </summary>
		List<KeyValuePair<String, Int32>> FlaggedDataValues { set; }
		List<FieldDefinition> DataTypes { get; set; }

		void InitializeDisplay();
		void DisplayInfos();
		ReverseEngineeringNonCompliantMessagePresenter ShowReverseEngineeringNonCompliantMessage();
		ReverseEngineeringDataTypeCreatorPresenter ShowReverseEngineeringDataTypeCreator();
	}
}
