/*
 * Runs a dialog that sends the user's feedback text to the server. Send passes the view's message
 * to Adapter.Instance.SendFeedback and closes the dialog only if that call returns. Server adapter
 * errors become a GenericException with a localized title and message. The Send handler gives that
 * exception to ManageException and the dialog stays open. Cancel simply closes the dialog.
 */
using System;
using System.Resources;
using Almevan.Server.Interface;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class SendFeedbackPresenter : PresenterBase
    {
        #region Fields

        private ISendFeedbackView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Methods

        public void RegisterView(ISendFeedbackView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Send_Clicked += View_Send_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Send_Clicked -= View_Send_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
            }
        }

        #region Controls events

        private void View_Send_Clicked(object sender, EventArgs e)
        {
            try
            {
                // If SendFeedback throws, CloseSendFeedback is skipped, so the dialog stays open
                // with the message intact.
                SendFeedback();

                _view.CloseSendFeedback();
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseSendFeedback();
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Only ServerAdapterException is translated; other exceptions reach the Send handler
        /// unchanged. The texts come from the server adapter's resource manager, not from the one
        /// given to RegisterView.
        /// </summary>
        private void SendFeedback()
        {
            try
            {
                Adapter.Instance.SendFeedback(_view.Message);
            }
            catch (ServerAdapterException sae)
            {
                switch (sae.ErrorType)
                {
                    // A server that cannot be reached gets a fixed localized title and message.
                    case ServerExceptionType.ServerUnreachable:
                        {
                            string title = ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "ttlUnreachableServer");
                            string message = ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "lblUnreachableServer");
                            throw new GenericException(title, message);
                        }

                    // The expired-session message is formatted with the current user id. This is
                    // the only case that keeps the adapter exception as the inner exception.
                    case ServerExceptionType.BadSessionID:
                        {
                            string title = ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "ttlSessionExpired");
                            string message = string.Format(ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "lblSessionExpired"), Adapter.Instance.CurrentUserId);
                            throw new GenericException(title, message, sae);
                        }

                    case ServerExceptionType.Unauthorized:
                        {
                            string title = ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "ttlUnauthorized");
                            string message = ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "lblUnauthorized");
                            throw new GenericException(title, message);
                        }

                    // Any other error type puts the adapter exception's own message into the
                    // localized text.
                    default:
                        {
                            string title = ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "ttlOtherError");
                            string message = string.Format(ResourceUtil.GetResource(Almevan.ServerAdapter.Resources.Resource.ResourceManager, "lblOtherError"), sae.Message);
                            throw new GenericException(title, message);
                        }
                }
            }
        }

        #endregion

        #endregion
    }
}
