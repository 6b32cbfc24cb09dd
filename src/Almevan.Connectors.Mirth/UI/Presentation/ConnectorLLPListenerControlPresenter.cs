/*
 * Gives an LLP-listener connector model to a registered view. RegisterView has to run before
 * DisplayData, which assigns the model to the view's Connector. Both methods route failures to
 * ManageException.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ConnectorLLPListenerControlPresenter : PresenterBase
	{
		private IConnectorLLPListenerControlView _view;
		private ResourceManager _resourceManager;
		public void RegisterView(IConnectorLLPListenerControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				// The view is kept only if base registration succeeds; a rejected view leaves
				// _view unchanged.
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
		}
		public void DisplayData(ConnectorLLPListenerModel connector)
		{
			try
			{
				// Throws NullReferenceException, which is caught below, when called before a
				// successful registration.
				this._view.Connector = connector;
			}
			catch (Exception ex)
			{
				base.ManageException(ErrorType.GeneralError, ex);
			}
		}
	}
}
