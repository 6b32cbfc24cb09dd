/*
 * Contract for editing one HL7 field validation rule. Property changes arrive as
 * PropertyChangedEventArgs and grid action requests as GridViewActionsNeededEventArgs, while add,
 * check-all and delete clicks are separate events. The rule model and the basic or advanced mode
 * can be read and replaced, and a criteria editor can be opened for a CriteriaEditorModel.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System.ComponentModel;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IHL7FieldValidationRuleControlView : IBaseView
	{
		event EventHandler<PropertyChangedEventArgs> HL7FieldValidationRule_PropertyChanged;
 		event EventHandler<GridViewActionsNeededEventArgs> ValidationRules_Actions_Needed;
		event EventHandler<EventArgs> AddValidationRule_Clicked;
		event EventHandler<CheckAllClickedEventArgs> CheckValidationRules_Clicked;
		event EventHandler<EventArgs> DeleteValidationRules_Clicked;
		/// <summary>
		/// Carries the single rule in ObjectEventArgs, whereas DeleteValidationRules_Clicked
		/// carries nothing, so that one gets its set of rules from somewhere other than the event.
		/// </summary>
		event EventHandler<ObjectEventArgs> DeleteValidationRule_Clicked;

		HL7FieldValidationRuleModel HL7FieldValidationRule { get; set; }
		BasicAdvancedMode BasicAdvancedMode { get; set; }

		CriteriaEditorPresenter ShowCriteriaEditor(CriteriaEditorModel data);
	}
}
