/*
 * Drives the options dialog: registering a view subscribes to its three button events and loads
 * the current application settings into it. Ok stores the view's ConfigModel as the application
 * config, raises Option_Changed and closes; Cancel only closes; reset clears the hidden tooltips.
 * Handler errors go to ManageException, and UnregisterView detaches the handlers.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Reader.Presentation
{
	public class OptionPresenter : PresenterBase
	{
		#region Events
		public event EventHandler<OptionEventArgs> Option_Changed;
		#endregion

		#region Variables

		private IOptionView _view = null;
		private ResourceManager _resourceManager = null;

		#endregion

		#region Methods 

		public void RegisterView(IOptionView view, ResourceManager resourceManager)
		{
			try
			{
				// Register basic view
				base.RegisterView(view, resourceManager);

				_view = view;
				_resourceManager = resourceManager;

				_view.Ok_Clicked += View_Ok_Clicked;
				_view.Cancel_Clicked += View_Cancel_Clicked;
				_view.ResetHiddenTips_Clicked += View_ResetHiddenTips_Clicked;

				LoadConfigFile();
			}
			catch(Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				if(_view != null)
				{
					_view.Ok_Clicked -= View_Ok_Clicked;
					_view.Cancel_Clicked -= View_Cancel_Clicked;
					_view.ResetHiddenTips_Clicked -= View_ResetHiddenTips_Clicked;
				}
			}
			catch
			{
				// Do Nothing
			}
		}

		#endregion

		#region Events

		#region View events

		private void View_Ok_Clicked(Object sender, EventArgs e)
		{
			try
			{
				_view.ShowSavingIcon();
				// The setter converts the model back to AppSettings, or resets to defaults if the
				// view returns null.
				Context.Instance.Config = _view.Config;
				_view.HideSavingIcon();
				// Listeners are notified only after the settings are stored; if saving throws, no
				// event is raised and the dialog stays open.
				OnOption_Changed(this, new OptionEventArgs(_view.Config));
				_view.CloseOption();
			}
			catch(Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_Cancel_Clicked(Object sender, EventArgs e)
		{
			try
			{
				_view.CloseOption();
			}
			catch(Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		private void View_ResetHiddenTips_Clicked(Object sender, EventArgs e)
		{
			try
			{
				// Clears the set on the view's config only; nothing is saved until Ok.
				HashSet<ToolTipType> hiddenToolTipSet = _view.Config.HiddenToolTips;
				hiddenToolTipSet.Clear();
				_view.Config.HiddenToolTips = hiddenToolTipSet;
			}
			catch(Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}

		#endregion

		#region Presenter events

		protected void OnOption_Changed(Object sender, OptionEventArgs e)
		{
			//Raise the event
			if(Option_Changed != null)
				Option_Changed(sender, e);
		}

		#endregion

		private void LoadConfigFile()
		{
			try
			{
				// Load settings base on Settings currently loaded
				_view.ShowLoadingIcon();
				// The view edits a new AppSettings built from the current one; the result is
				// applied only when Ok assigns it through Context.Instance.Config.
				var appSettingsToEdit = new AppSettings(ApplicationContext.Instance.AppSettings);				
				_view.HideLoadingIcon();
				_view.Config = new ConfigModel(appSettingsToEdit);
			}
			catch(Exception ex)
			{
				base.ManageException(ErrorType.Error, ex);
			}
		}
		#endregion
	}
}
