/*
 * Shows a JavaScript rule or step in a registered view. RegisterView stores the view, and the
 * DisplayData overload chosen by the argument's compile-time type sets the view's Rule or Step.
 * Exceptions are passed to ManageException as general errors.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class JavascriptControlPresenter : PresenterBase
	{
		private IJavascriptControlView _view;
		private ResourceManager _resourceManager;
		public void RegisterView(IJavascriptControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				// If the base class does not register the view, it is not stored, and later
				// DisplayData calls fail into ManageException.
				if (base.IsViewRegistered)
				{
					this._view = view;
					this._resourceManager = resourceManager;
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
				IJavascriptControlView view = this._view;
			}
			catch
			{
			}
		}
		/// <summary>
		/// Assigns only Rule. A null literal argument needs a cast, because both overloads accept a
		/// reference type.
		/// </summary>
		public void DisplayData(RuleJavaScriptModel rule)
		{
			try
			{
				this._view.Rule = rule;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		public void DisplayData(StepJavaScriptModel step)
		{
			try
			{
				// Only Step is set; Rule keeps whatever the view already holds.
				this._view.Step = step;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
	}
}
