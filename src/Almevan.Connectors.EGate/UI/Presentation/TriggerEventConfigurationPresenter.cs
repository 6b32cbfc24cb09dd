/*
 * Connects a trigger event configuration view to its model and turns the view's Finish and Cancel
 * clicks into presenter events. RegisterView subscribes to both clicks and hands the view the
 * model given at construction, and UnregisterView removes those subscriptions. On Finish, the
 * model is read back from the view and the view is closed, then TriggerEvent_Configured is raised
 * with that model. On Cancel, the view is closed and Cancelled is raised. Exceptions in
 * registration and in both handlers are caught and passed to ManageException as warnings.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an ITriggerEventConfigurationView.
    /// </summary>
    public class TriggerEventConfigurationPresenter : PresenterBase
    {
        #region Members

        private ITriggerEventConfigurationView _view = null;
        /// <summary>
        /// The constructor sets this model once and RegisterView pushes it to the view. Nothing
        /// reads it again, because Finish takes the model from the view's property.
        /// </summary>
        private TriggerEventConfigurationModel _data = null;

        #endregion

        #region Events

        public event EventHandler<TriggerEventConfigurationEventArgs> TriggerEvent_Configured;

        public event EventHandler<EventArgs> Cancelled;

        #endregion

        #region Constructors

        public TriggerEventConfigurationPresenter(TriggerEventConfigurationModel data)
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
        public void RegisterView(ITriggerEventConfigurationView view, ResourceManager resourceManager)
        {
            try
            {
                // The base registration runs first. If it throws, the catch skips the click
                // subscriptions and the view never receives the model.
                base.RegisterView(view, resourceManager);
                _view = view;
                _view.Finish_Clicked += View_Finish_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.TriggerEventConfigurations = _data;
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
                if (_view != null)
                {
                    _view.Finish_Clicked -= View_Finish_Clicked;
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

        private void View_Finish_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The arguments are built before the view is closed, so the model is read while
                // the form is still open.
                var args = new TriggerEventConfigurationEventArgs(_view.TriggerEventConfigurations);
                _view.CloseTriggerEventConfiguration();
                OnTriggerEvent_Configured(this, args);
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
                _view.CloseTriggerEventConfiguration();
                OnCancelled(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion

        #region Events Triggers

        protected void OnTriggerEvent_Configured(object sender, TriggerEventConfigurationEventArgs e)
        {
            if (TriggerEvent_Configured != null)
            {
                TriggerEvent_Configured(sender, e);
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
