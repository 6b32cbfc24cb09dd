/*
 * Shows a transformer's steps and opens an editor for the step the user selects. RegisterView
 * subscribes to SelectedStepChanged, and DisplayData hands the TransformerModel to the view. Each
 * selected step goes through ShowStep, which chooses one of five controls by the step's StepType:
 * external script, JavaScript, mapper, message builder or XSLT. It then passes the step to the
 * control the view returns. RegisterView must come first, since the other members read _view.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class TransformerControlPresenter : PresenterBase
	{
		private ITransformerControlView _view;
		private ResourceManager _resourceManager;
		public void RegisterView(ITransformerControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				if (base.IsViewRegistered)
				{
					this._view = view;
					this._resourceManager = resourceManager;
					// The handler is attached only after the base class accepted the view, and
					// UnregisterView removes this same handler.
					this._view.SelectedStepChanged += new EventHandler<ObjectEventArgs>(this.View_SelectedStepChanged);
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
					this._view.SelectedStepChanged -= new EventHandler<ObjectEventArgs>(this.View_SelectedStepChanged);
				}
			}
			catch
			{
			}
		}
		public void DisplayData(TransformerModel transformer)
		{
			try
			{
				this._view.Transformer = transformer;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void View_SelectedStepChanged(object sender, ObjectEventArgs e)
		{
			try
			{
				// A payload that is not a StepModel, including null, is dropped without opening a
				// control.
				StepModel step = e.Object as StepModel;
				if (step != null)
				{
					this.ShowStep(step);
				}
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
		private void ShowStep(StepModel step)
		{
			if (step == null)
			{
				return;
			}
			// The switch key is StepType, not the runtime class. Each case casts the step to the
			// model subclass that goes with that type, and a StepType with no case shows nothing.
			switch (step.StepType)
			{
			case StepType.ExternalScript:
				this.ShowExternalScriptStep(step as StepExternalScriptModel);
				return;
			case StepType.JavaScript:
				this.ShowJavascriptStep(step as StepJavaScriptModel);
				return;
			case StepType.Mapper:
				this.ShowMapperStep(step as StepMapperModel);
				return;
			case StepType.MessageBuilder:
				this.ShowJMessageBuilderStep(step as StepMessageBuilderModel);
				return;
			case StepType.XSLTStep:
				this.ShowXSLTStepStep(step as StepXSLTStepModel);
				return;
			default:
				return;
			}
		}
		private void ShowExternalScriptStep(StepExternalScriptModel step)
		{
			var externalScriptControlView = this._view.ShowExternalScriptControl();
			externalScriptControlView.DisplayData(step);
		}
		private void ShowJavascriptStep(StepJavaScriptModel step)
		{
			var javascriptControlView = this._view.ShowJavascriptControl();
			javascriptControlView.DisplayData(step);
		}
		private void ShowMapperStep(StepMapperModel step)
		{
			var mapperControlView = this._view.ShowMapperControl();
			mapperControlView.DisplayData(step);
		}
		private void ShowJMessageBuilderStep(StepMessageBuilderModel step)
		{
			var messageBuilderControlView = this._view.ShowMessageBuilderControl();
			messageBuilderControlView.DisplayData(step);
		}
		private void ShowXSLTStepStep(StepXSLTStepModel step)
		{
			var xSLTStepControlView = this._view.ShowXSLTStepControl();
			xSLTStepControlView.DisplayData(step);
		}
	}
}
