/*
 * Shows a filter's rules and opens an editor for whichever rule the user selects. RegisterView
 * subscribes to the view's SelectedRuleChanged event, and DisplayData hands the FilterModel to the
 * view. Each selection is routed through ShowRule, which picks the external script, JavaScript or
 * rule builder control by the rule's RuleType and passes the rule to it. RegisterView must come
 * first, since the other members read _view.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class FilterControlPresenter : PresenterBase
	{
		private IFilterControlView _view;
		private ResourceManager _resourceManager;
		public void RegisterView(IFilterControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				if (base.IsViewRegistered)
				{
					this._view = view;
					this._resourceManager = resourceManager;
					this._view.SelectedRuleChanged += new EventHandler<ObjectEventArgs>(this.View_SelectedRuleChanged);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		public void UnregisterView()
		{
			try
			{
				if (this._view != null)
				{
					// The new delegate matches the one added in RegisterView because both wrap the
					// same method on this instance, so this removes that handler.
					this._view.SelectedRuleChanged -= new EventHandler<ObjectEventArgs>(this.View_SelectedRuleChanged);
				}
			}
			catch
			{
			}
		}
		public void DisplayData(FilterModel filter)
		{
			try
			{
				this._view.Filter = filter;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void View_SelectedRuleChanged(object sender, ObjectEventArgs e)
		{
			try
			{
				// The event payload is untyped, and anything that is not a RuleModel, including
				// null, is ignored.
				RuleModel rule = e.Object as RuleModel;
				if (rule != null)
				{
					this.ShowRule(rule);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void ShowRule(RuleModel rule)
		{
			if (rule == null)
			{
				return;
			}
			// The choice follows RuleType, not the runtime class, and each case casts the rule to
			// the model subclass named by its type. A rule whose RuleType has no case here opens
			// no control.
			switch (rule.RuleType)
			{
			case RuleType.ExternalScript:
				this.ShowExternalScriptRule(rule as RuleExternalScriptModel);
				return;
			case RuleType.JavaScript:
				this.ShowJavascriptRule(rule as RuleJavaScriptModel);
				return;
			case RuleType.RuleBuilder:
				this.ShowRuleBuilderRule(rule as RuleRuleBuilderModel);
				return;
			default:
				return;
			}
		}
		private void ShowExternalScriptRule(RuleExternalScriptModel rule)
		{
			var externalScriptControlView = this._view.ShowShowExternalScriptControl();
			externalScriptControlView.DisplayData(rule);
		}
		private void ShowJavascriptRule(RuleJavaScriptModel rule)
		{
			var javascriptControlView = this._view.ShowJavascriptControl();
			javascriptControlView.DisplayData(rule);
		}
		private void ShowRuleBuilderRule(RuleRuleBuilderModel rule)
		{
			var ruleBuilderControlView = this._view.ShowRuleBuilderControl();
			ruleBuilderControlView.DisplayData(rule);
		}
	}
}
