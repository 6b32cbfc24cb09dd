/*
 * Connects an Iguana connection-information view to its listeners. RegisterView keeps the view and
 * subscribes to its property changes, and DisplayData hands the view a model. Each change in the
 * view is re-raised as ConnectionInformation_Changed, carrying the view's current model.
 * RegisterView has to run before DisplayData, and UnregisterView removes the subscription.
 * Exceptions are reported as warnings through ManageException rather than thrown.
 */
using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IDataAccessConnectionInformationControlView (Iguana server address and login).
    /// </summary>
    public class DataAccessConnectionInformationControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Null until RegisterView succeeds. If DisplayData is called earlier it fails on this
        /// field, and the failure is only reported as a warning.
        /// </summary>
        private IDataAccessConnectionInformationControlView _view = null;

        #endregion

        #region Events

        public event EventHandler<DataAccessConnectionInformationEventArgs> ConnectionInformation_Changed;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IDataAccessConnectionInformationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _view.DataAccessConnectionInformation_PropertyChanged += View_DataAccessConnectionInformation_PropertyChanged;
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
            if (_view != null)
            {
                // Does nothing when no view was registered, and the stored view is not cleared
                // afterwards.
                _view.DataAccessConnectionInformation_PropertyChanged -= View_DataAccessConnectionInformation_PropertyChanged;
            }
        }

        public void DisplayData(DataAccessConnectionInformationModel data)
        {
            try
            {
                _view.DataAccessConnectionInformation = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion

        #region Events handlers

        private void View_DataAccessConnectionInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The event carries the whole model read back from the view, not the name of the
                // property that changed.
                OnConnectionInformation_Changed(this, new DataAccessConnectionInformationEventArgs(_view.DataAccessConnectionInformation));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion

        #region Events Triggers

        protected void OnConnectionInformation_Changed(object sender, DataAccessConnectionInformationEventArgs e)
        {
            // Skips raising the event when nobody has subscribed.
            if (ConnectionInformation_Changed != null)
            {
                ConnectionInformation_Changed(sender, e);
            }
        }

        #endregion
    }
}
