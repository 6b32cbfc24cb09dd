/*
 * Connects a search-and-filter configuration view to a model built from AppSettings and passes the
 * view's property-change events on to this presenter's own subscribers. RegisterView must run
 * first: it stores the view and subscribes the relay handler only when the base class reports that
 * registration succeeded. DisplayData then gives the view a new SearchAndFilterConfigurationModel
 * wrapping the supplied settings, and UnregisterView detaches the handler. Exceptions raised
 * during registration or display go to the base ManageException as technical errors.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.ComponentModel;
using System.Resources;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class SearchAndFilterConfigurationControlPresenter : PresenterBase
    {
        #region Members
        private ISearchAndFilterConfigurationControlView _view = null;
        private ResourceManager _resourceManager = null;
        #endregion

        #region Public functions
        public void RegisterView(ISearchAndFilterConfigurationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // The handler passes each change on to
                    // SearchAndFilterConfiguration_PropertyChanged with the original sender and
                    // arguments.
                    _view.SearchAndFilterConfiguration_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_SearchAndFilterConfiguration_PropertyChanged);

                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removing a newly created delegate works because delegates for the same
                    // method on the same instance compare equal; any failure during teardown is
                    // swallowed.
                    _view.SearchAndFilterConfiguration_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_SearchAndFilterConfiguration_PropertyChanged);
                }
            }
            catch
            {
            }
        }

        public void DisplayData(AppSettings appSettings)
        {
            try
            {
                // If RegisterView has not stored a view, _view is null, and the resulting
                // exception is passed to ManageException.
                _view.SearchAndFilterConfiguration = new SearchAndFilterConfigurationModel(appSettings);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }
        #endregion

        #region Events handlers
        public event EventHandler<PropertyChangedEventArgs> SearchAndFilterConfiguration_PropertyChanged;

        private void View_SearchAndFilterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnSearchAndFilterConfiguration_PropertyChanged(sender, e);
        }

        protected void OnSearchAndFilterConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With no subscribers the event is null, so the check stops a NullReferenceException
            // and the change is simply dropped.
            if (SearchAndFilterConfiguration_PropertyChanged != null)
            {
                SearchAndFilterConfiguration_PropertyChanged(sender, e);
            }
        }
        #endregion

    }
}
