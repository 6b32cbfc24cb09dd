/*
 * Holds a message structure editor view and its resource manager after the base presenter accepts
 * registration; registration exceptions are passed to ManageException as critical errors.
 */
using System;
using System.Resources;

using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
	public class MessageStructureEditorControlPresenter: PresenterBase
	{
		private IMessageStructureEditorControlView _view;

		private ResourceManager _resourceManager;

		public void RegisterView(IMessageStructureEditorControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);

				// If the base class rejects the view, both fields keep their earlier values.
				if (IsViewRegistered)
				{
					_view = view;

					_resourceManager = resourceManager;
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.Critical, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				IMessageStructureEditorControlView view = _view;
			}
			catch
			{
			}
		}
	}
}
