/*
 * Hands a channel model to a channel-script view. RegisterView must come first, because
 * DisplayData writes straight into the stored view. Both methods send any exception to the base
 * class's ManageException as a general error instead of letting it reach the caller.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ChannelScriptControlPresenter : PresenterBase
	{
		private IChannelScriptControlView _view;
		private ResourceManager _resourceManager;
		public void RegisterView(IChannelScriptControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				// The view and resource manager are stored only when the base class reports the
				// view registered; otherwise both fields keep their earlier values.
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
				IChannelScriptControlView view = this._view;
			}
			catch
			{
			}
		}
		public void DisplayData(ChannelModel channel)
		{
			try
			{
				this._view.Channel = channel;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
	}
}
