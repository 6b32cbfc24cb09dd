/*
 * Pushes HL7 connection settings (host, port and timeout) into a view. RegisterView must succeed
 * before DisplayData, because DisplayData writes straight to the stored view. Exceptions in either
 * method go to ManageException instead of reaching the caller.
 */
using System;
using System.Resources;
using Almevan.Connectors;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7ConnectionControlPresenter : PresenterBase
    {
        private IHL7ConnectionControlView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Registers with the base presenter first. If that throws, the view and resource manager
        /// are never stored and stay unset.
        /// </summary>
        public void RegisterView(IHL7ConnectionControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }

        public void UnregisterView()
        {
            try
            {
                IHL7ConnectionControlView view = _view;
            }
            catch
            {
            }
        }

        public void DisplayData(string host, int port, double timeout)
        {
            try
            {
                // A null host keeps the view's current host, while port and timeout are always
                // overwritten, zero included.
                _view.Host = host ?? _view.Host;
                _view.Port = port;
                _view.Timeout = timeout;
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }
    }
}
