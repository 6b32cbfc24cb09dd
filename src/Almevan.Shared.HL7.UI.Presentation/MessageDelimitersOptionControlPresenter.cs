/*
 * Connects a message delimiters option view to application settings. After the base class
 * registers the view, the presenter keeps the view and resource manager and subscribes to the
 * view's property-change event. It raises that event again to its own subscribers, passing the
 * original sender and arguments. DisplayData builds a model from the settings and assigns it to
 * the view, so RegisterView must succeed first.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared.UI.Presentation;


namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageDelimitersOptionControlPresenter : PresenterBase
    {
        IMessageDelimitersOptionControlView _view;
        ResourceManager _resourceManager;

        public event EventHandler<PropertyChangedEventArgs> MessageDelimitersOption_PropertyChanged;

        public void RegisterView(IMessageDelimitersOptionControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Only a registration accepted by the base class stores the view and attaches the
                // handler; otherwise a later DisplayData fails and is reported through
                // ManageException.
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.MessageDelimitersOption_PropertyChanged += View_MessageDelimitersOption_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Detaching stops forwarding after unregistration; any exception here is
                    // silently ignored.
                    _view.MessageDelimitersOption_PropertyChanged -= View_MessageDelimitersOption_PropertyChanged;
                }
            }
            catch
            {
            }
        }

        public void DisplayData(Almevan.Shared.AppSettings appSettings)
        {
            try
            {
                _view.MessageDelimitersOption = new MessageDelimitersOptionModel(appSettings);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unexpected, ex);
            }
        }

        void View_MessageDelimitersOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnMessageDelimitersOption_PropertyChanged(sender, e);
        }

        protected void OnMessageDelimitersOption_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The delegate is null when nobody has subscribed.
            if (MessageDelimitersOption_PropertyChanged != null)
            {
                MessageDelimitersOption_PropertyChanged(sender, e);
            }
        }
    }
}
