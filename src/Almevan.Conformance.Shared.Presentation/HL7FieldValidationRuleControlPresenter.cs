/*
 * Mediates between a validation-rule editing view and its callers, raising ValidationRules_Changed
 * with a freshly built List<HL7FieldValidationRule> whenever the rules change. RegisterView must
 * run first, because _view stays null until the base class reports the view as registered; after
 * that the public methods and the view's events read and change the rules in
 * _view.HL7FieldValidationRule. Bulk edits detach the PropertyChanged handler, change the rules,
 * then reattach it and raise one notification instead of one per change. Criteria editing goes
 * through a separate editor presenter, with the target row kept in _validationRule between opening
 * the editor and its Apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
	public class HL7FieldValidationRuleControlPresenter : PresenterBase
	{
		/// <summary>
		/// The Object of the event args is the list returned by GetValidationRules, built anew for
		/// each notification.
		/// </summary>
		public event EventHandler<ObjectEventArgs> ValidationRules_Changed;

		/// <summary>
		/// Interface on which this class operates.
		/// </summary>
		IHL7FieldValidationRuleControlView _view;
		/// <summary>
		/// Resource manager of the <see cref="IHL7FieldValidationRuleControlView"/> interface on which this class operates.
		/// </summary>
		ResourceManager _resourceManager;
		/// <summary>
		/// Validation rule entry being edited.
		/// </summary>
		HL7FieldValidationRuleEntryModel _validationRule;

		#region - OVERRIDES -

		/// <summary>
		/// Register a view/interface that will be operated on by this class.
		/// </summary>
		public void RegisterView(IHL7FieldValidationRuleControlView view, ResourceManager resourceManager)
		{
			try
			{
				// The base call sets IsViewRegistered; when it stays false, nothing is wired and
				// _view stays null, so later calls fail inside their try blocks and are passed to
				// ManageException.
				base.RegisterView(view, resourceManager);

				//This presenter is instantiated even if the application is not licensed for the current view.
				//Therefore, we need to verify if the view has been properly registered
				if (base.IsViewRegistered)
				{
					_view = view;
					_resourceManager = resourceManager;

					// These six subscriptions must match the six removals in UnregisterView so
					// that the view keeps no handler pointing at this presenter.
					_view.HL7FieldValidationRule_PropertyChanged += View_HL7FieldValidationRule_PropertyChanged;
					_view.ValidationRules_Actions_Needed += View_ValidationRules_Actions_Needed;
					_view.AddValidationRule_Clicked += View_AddValidationRule_Clicked;
					_view.CheckValidationRules_Clicked += View_CheckValidationRules_Clicked;
					_view.DeleteValidationRules_Clicked += View_DeleteValidationRules_Clicked;
					_view.DeleteValidationRule_Clicked += View_DeleteValidationRule_Clicked;

					// This starts the view with an empty rule model, so callers fill it afterwards
					// through AddValidationRules.
					_view.HL7FieldValidationRule = new HL7FieldValidationRuleModel();
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		/// <summary>
		/// Unregister a view/interface that was set in a call to <see cref="RegisterView"/>.
		/// </summary>
		public void UnregisterView()
		{
			try
			{
				if (_view != null)
				{
					_view.HL7FieldValidationRule_PropertyChanged -= View_HL7FieldValidationRule_PropertyChanged;
					_view.ValidationRules_Actions_Needed -= View_ValidationRules_Actions_Needed;
					_view.AddValidationRule_Clicked -= View_AddValidationRule_Clicked;
					_view.CheckValidationRules_Clicked -= View_CheckValidationRules_Clicked;
					_view.DeleteValidationRules_Clicked -= View_DeleteValidationRules_Clicked;
					_view.DeleteValidationRule_Clicked -= View_DeleteValidationRule_Clicked;
				}
			}
			catch { }
		}

		#endregion

		#region - PUBLIC METHODS -

		/// <summary>
		/// With resetEntries true, the current rules are replaced; with false, the given rules are
		/// appended. Example: three existing rules, one new rule and false give four entries and
		/// exactly one ValidationRules_Changed. A null or empty list with true still clears the
		/// entries and raises the notification.
		/// </summary>
		public void AddValidationRules(List<HL7FieldValidationRule> validationRules, bool resetEntries)
		{
			try
			{
				SuspendValidationRulesChangedNotification();

				if (resetEntries)
				{
					_view.HL7FieldValidationRule.Entries.Clear();
				}

				if (validationRules != null && validationRules.Count > 0)
				{
					_view.HL7FieldValidationRule.Entries.AddRange(validationRules.Select(entry => new HL7FieldValidationRuleEntryModel(entry)), resetEntries);

					// The mode only ever moves to Advanced here; going back to Basic happens only
					// through ChangeFilteringMode.
					if (_view.HL7FieldValidationRule.ContainsAdvancedSettings)
					{
						_view.BasicAdvancedMode = BasicAdvancedMode.Advanced;
					}
				}

				ResumeValidationRulesChangedNotification(true);
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		public List<HL7FieldValidationRule> GetValidationRules()
		{
			try
			{
				// Each entry model is turned back into an HL7FieldValidationRule, so callers get
				// new objects rather than the view's models.
				return _view.HL7FieldValidationRule.Entries.Select(entry => entry.GetObjectFromModel()).ToList();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}

			// Reached only after an exception, so callers get an empty list instead of null.
			return new List<HL7FieldValidationRule>();
		}

		public BasicAdvancedMode GetBasicAdvancedMode()
		{
			try
			{
				return _view.BasicAdvancedMode;
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}

			// Basic is the fallback when the view cannot be read.
			return BasicAdvancedMode.Basic;
		}

		/// <summary>
		/// Change filtering mode. Clear all content if we're going from advanced to basic.
		/// </summary>
		public bool ChangeFilteringMode(BasicAdvancedMode mode)
		{
			// The method returns false only when the user declines the switch to Basic; in every
			// other case it returns true.
			bool retVal = true;

			try
			{
				// The question is asked only for a switch to Basic while advanced settings exist.
				// Example: mode Basic, advanced settings present, user answers No, so retVal is
				// false, no settings are reset, neither mode flag changes and the method returns
				// false.
				if (mode == BasicAdvancedMode.Basic && _view.HL7FieldValidationRule.ContainsAdvancedSettings)
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7FieldValidationRuleControl_SwitchToBasicFilteringMode");
					string message = ResourceUtil.GetResource(_resourceManager, "lblHL7FieldValidationRuleControl_SwitchToBasicFilteringMode");
					retVal = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes;

					if (retVal)
					{
						SuspendValidationRulesChangedNotification();

						// This runs while the handler is detached, so resetting several settings
						// yields a single notification on resume.
						_view.HL7FieldValidationRule.ResetAdvancedSettings();

						ResumeValidationRulesChangedNotification(true);
					}
				}

				// Both flags change only after the switch is accepted or needs no question, so the
				// global flag and the view's mode stay in step.
				if (retVal)
				{
					//Yes we use two flags! The Context.Instance.DataFilterAdvancedMode that is used globally.

					//Then the _view.BasicAdvancedMode that is only used to modify some aspects of the UI (not the objects along the way).
					Almevan.Shared.HL7.UI.Presentation.Context.Instance.DataFilterAdvancedMode = (mode == BasicAdvancedMode.Advanced);
					_view.BasicAdvancedMode = mode;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}

			return retVal;
		}

		public void UpdateSpecificationDefinition(Almevan.Shared.HL7.Specification.SpecificationDefinition specificationDefinition)
		{
			try
			{
				// Only the model's definition is replaced; this method raises no notification of
				// its own.
				_view.HL7FieldValidationRule.SpecificationDefinition = specificationDefinition;
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		#endregion

		#region - EVENT HANDLERS -

		private void View_HL7FieldValidationRule_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				// Any property change reported by the model leads to a full snapshot of the rules
				// being sent to subscribers.
				RaiseValidationRulesChanged();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		/// <summary>
		/// Add menu to sender in Criteria cell.
		/// </summary>
		private void View_ValidationRules_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
		{
			try
			{
				// Only a right-click on a Criteria cell adds the menu item. Its Value carries the
				// row's bound item, which InsertCriteria later reads to find the rule to edit.
				if (e.SelectionType == GridViewSelectionType.CellRight && e.ColumnName == "Criteria")
				{
					string resInsertCriteria = ResourceUtil.GetResource(_resourceManager, "lblHL7FieldValidationRuleControl_InsertCriteria");
					e.Actions.Add(new MenuEntry { DisplayName = resInsertCriteria, Value = e.DataBoundItem, EventHandler = InsertCriteria });
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void View_AddValidationRule_Clicked(object sender, EventArgs e)
		{
			try
			{
				// A new rule starts enabled, joined with And and testing Exists, and it goes
				// through AddValidationRules so that the Advanced check and the single
				// notification also apply.
				HL7FieldValidationRule validationRule = new HL7FieldValidationRule
				                                        {
				                                        	Enabled = true,
				                                        	OperatorType = OperatorType.And,
				                                        	OperationType = FilterOperationType.Exists
				                                        };

				//Pass false for resetEntries else we remove all rules:
				AddValidationRules(new List<HL7FieldValidationRule> { validationRule }, false);
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void View_CheckValidationRules_Clicked(object sender, CheckAllClickedEventArgs e)
		{
			try
			{
				// With no entries, nothing is changed and no notification is raised.
				if (_view.HL7FieldValidationRule.Entries.Count > 0)
				{
					SuspendValidationRulesChangedNotification();

					foreach (HL7FieldValidationRuleEntryModel entry in _view.HL7FieldValidationRule.Entries)
					{
						// All entries get the checkbox state while the handler is detached, so
						// toggling, say, ten rules raises one notification instead of ten.
						entry.Enabled = e.IsChecked;
					}

					ResumeValidationRulesChangedNotification(true);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
		
		private void View_DeleteValidationRules_Clicked(object sender, EventArgs e)
		{
			try
			{
				if (_view.HL7FieldValidationRule.Entries.Count > 0)
				{
					// A single rule is deleted without asking; with two or more, any answer other
					// than Yes leaves the entries untouched.
					if (_view.HL7FieldValidationRule.Entries.Count > 1)
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7FieldValidationRuleControl_DeleteAllValidationRules");
						string message = ResourceUtil.GetResource(_resourceManager, "lblHL7FieldValidationRuleControl_DeleteAllValidationRules");
						if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) != System.Windows.Forms.DialogResult.Yes)
						{
							return;
						}
					}
					
					SuspendValidationRulesChangedNotification();

					_view.HL7FieldValidationRule.Entries.Clear();

					ResumeValidationRulesChangedNotification(true);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
		
		private void View_DeleteValidationRule_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				HL7FieldValidationRuleEntryModel entry = e.Object as HL7FieldValidationRuleEntryModel;
				if (entry != null)
				{
					// Unlike the bulk paths, this removal neither suspends the handler nor calls
					// RaiseValidationRulesChanged itself.
					_view.HL7FieldValidationRule.Entries.Remove(entry);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void InsertCriteria(MenuEntryEventArgs e)
		{
			try
			{
				// The field holds the row targeted by the most recently opened editor, and the
				// Apply handler writes to that row.
				_validationRule = e.MenuEntry.Value as HL7FieldValidationRuleEntryModel;
				if (_validationRule != null)
				{
					// The editor model is seeded with the row's current Criteria, and the row
					// changes only when Apply is clicked.
					CriteriaEditorModel criteriaEditorModel = new CriteriaEditorModel(false) { Criteria = _validationRule.Criteria };

					CriteriaEditorPresenter criteriaEditorPresenter = _view.ShowCriteriaEditor(criteriaEditorModel);
					// These handlers are removed in CriteriaEditorPresenter_Closed, which ties
					// their lifetime to the editor window.
					criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
					criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				CriteriaEditorModel criteriaEditorModel = e.Object as CriteriaEditorModel;
				// Apply does nothing without a CriteriaEditorModel or a target row; closing
				// without Apply leaves the row's Criteria as it was.
				if (criteriaEditorModel != null && _validationRule != null)
				{
					_validationRule.Criteria = criteriaEditorModel.Criteria;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
		{
			try
			{
				CriteriaEditorPresenter criteriaEditorPresenter = sender as CriteriaEditorPresenter;
				if (criteriaEditorPresenter != null)
				{
					// The editor presenter comes from the sender, so each editor removes only its
					// own two subscriptions when it closes.
					criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
					criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		#endregion
		
		#region - PRIVATE METHODS -

		protected void OnValidationRules_Changed(ObjectEventArgs e)
		{
			if (ValidationRules_Changed != null)
			{
				ValidationRules_Changed(this, e);
			}
		}

		private void SuspendValidationRulesChangedNotification()
		{
			_view.HL7FieldValidationRule_PropertyChanged -= View_HL7FieldValidationRule_PropertyChanged;
		}

		private void ResumeValidationRulesChangedNotification(bool performValidationRulesChanged)
		{
			// Removing first keeps exactly one subscription even if resume is called without a
			// prior suspend; otherwise each change would notify twice.
			_view.HL7FieldValidationRule_PropertyChanged -= View_HL7FieldValidationRule_PropertyChanged;	// just to assure that we don't get double notification
			_view.HL7FieldValidationRule_PropertyChanged += View_HL7FieldValidationRule_PropertyChanged;

			if (performValidationRulesChanged)
			{
				RaiseValidationRulesChanged();
			}
		}

		private void RaiseValidationRulesChanged()
		{
			// The snapshot is built even when nobody is subscribed, because GetValidationRules
			// runs before the subscriber check.
			OnValidationRules_Changed(new ObjectEventArgs(GetValidationRules()));
		}

		#endregion
	}
}
