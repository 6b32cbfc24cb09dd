/*
 * Drives an event type selection dialog. The presenter is built with the EventTypeModel to offer,
 * and RegisterView hooks the view's Import and Cancel clicks and hands the model to the view. Each
 * click closes the view and then raises either EventType_Selected with the selected types or
 * Cancelled. UnregisterView detaches the two click handlers again. Exceptions in registration and
 * in the click handlers go to ManageException as warnings instead of reaching the view.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IEventTypeSelectorView.
    /// </summary>
    public class EventTypeSelectorPresenter : PresenterBase
    {
        #region Members

        private IEventTypeSelectorView _view = null;
        /// <summary>
        /// Event types handed to the view at registration. The constructor stores them as given, so
        /// a null model reaches the view as null.
        /// </summary>
        private EventTypeModel _data = null;

        #endregion

        #region Events

        public event EventHandler<EventTypeSelectorEventArgs> EventType_Selected;

        public event EventHandler<EventArgs> Cancelled;

        #endregion

        #region Constructors

        public EventTypeSelectorPresenter(EventTypeModel data)
        {
            _data = data;
        }

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IEventTypeSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration runs before any handler is attached. If it throws, the
                // view gets no handler from this presenter and _view keeps its previous value.
                base.RegisterView(view, resourceManager);
                _view = view;
                _view.Import_Clicked += View_Import_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.EventTypes = _data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Guards against UnregisterView being called before any view was registered.
                if (_view != null)
                {
                    _view.Import_Clicked -= View_Import_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch
            {
                // Nothing to catch
            }
        }

        #endregion

        #region Events handlers

        private void View_Import_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The selection is read into the arguments before the view is closed. Subscribers
                // are notified only after CloseEventTypeSelector has returned.
                var args = new EventTypeSelectorEventArgs(_view.SelectedEventTypes);
                _view.CloseEventTypeSelector();
                OnEventType_Selected(this, args);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseEventTypeSelector();
                OnCancelled(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion

        #region Events Triggers

        protected void OnEventType_Selected(object sender, EventTypeSelectorEventArgs e)
        {
            if (EventType_Selected != null)
            {
                EventType_Selected(sender, e);
            }
        }

        protected void OnCancelled(object sender, EventArgs e)
        {
            if (Cancelled != null)
            {
                Cancelled(sender, e);
            }
        }

        #endregion
    }
}
