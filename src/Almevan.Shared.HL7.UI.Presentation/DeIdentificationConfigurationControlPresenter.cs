/*
 * Connects a de-identification configuration view to outside listeners. RegisterView stores the
 * view and resource manager and subscribes to the view's property-changed and browse-click events,
 * which UnregisterView detaches. DisplayData wraps AppSettings in a new model for the view, so it
 * needs a registered view. Exceptions in the registration, display and handler methods go to
 * ManageException instead of propagating.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.IO;
using System.Resources;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DeIdentificationConfigurationControlPresenter : PresenterBase
    {
        public event EventHandler<PropertyChangedEventArgs> DeIdentificationConfiguration_PropertyChanged;

        private IDeIdentificationConfigurationControlView _view;
        private ResourceManager _resourceManager;

        public void RegisterView(IDeIdentificationConfigurationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // The view is stored and subscribed only when the base registration reports
                // success; otherwise _view is left unchanged, and a later DisplayData call with a
                // null view ends in ManageException.
                if (IsViewRegistered == true)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DeIdentificationConfiguration_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_DeIdentificationConfiguration_PropertyChanged);
                    _view.BrowsePersistDeIdentificationContextPath_Clicked += new EventHandler<EventArgs>(View_BrowsePersistDeIdentificationContextPath_Clicked);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(Shared.ErrorType.System, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    // Removing a newly created delegate still detaches the handler added in
                    // RegisterView, because delegates with the same target and method compare
                    // equal; any exception here is swallowed.
                    _view.DeIdentificationConfiguration_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_DeIdentificationConfiguration_PropertyChanged);
                    _view.BrowsePersistDeIdentificationContextPath_Clicked -= new EventHandler<EventArgs>(View_BrowsePersistDeIdentificationContextPath_Clicked);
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
                // A fresh model is built on every call, replacing whatever configuration the view
                // held before.
                _view.DeIdentificationConfiguration = new DeIdentificationConfigurationModel(appSettings);
            }
            catch (Exception ex)
            {
                base.ManageException(Shared.ErrorType.System, ex);
            }
        }

        #region Private methods

        private void View_DeIdentificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The view's sender and arguments are passed through unchanged, so subscribers see
                // the view as the source of the change.
                OnDeIdentificationConfiguration_PropertyChanged(sender, e);
            }
            catch (Exception ex)
            {
                base.ManageException(Shared.ErrorType.System, ex);
            }
        }

        private void View_BrowsePersistDeIdentificationContextPath_Clicked(object sender, EventArgs e)
        {
            try
            {
                string fileFilter = ResourceUtil.GetResource(_resourceManager, "fltPersistDeIdentificationContextDialog");
                string title = ResourceUtil.GetResource(_resourceManager, "ttlPersistDeIdentificationContextDialog");
                string fileFriendlyName  = ResourceUtil.GetResource(_resourceManager, "ffrPersistDeIdentificationContextDialog");
                OpenDialogResult result = _view.ShowOpenDialog(title, fileFilter, fileFriendlyName, OpenDialogType.File);
                // A null result, or a path to a file that does not exist, leaves the current
                // context path untouched.
                if ((result != null) && File.Exists(result.LocalFullName))
                {
                    _view.DeIdentificationConfiguration.PersistDeIdentificationContextPath = result.LocalFullName;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(Shared.ErrorType.System, ex);
            }
        }

        #endregion

        protected void OnDeIdentificationConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // With no subscribers the event is null and raising it is skipped.
            if (DeIdentificationConfiguration_PropertyChanged != null)
            {
                DeIdentificationConfiguration_PropertyChanged(sender, e);
            }
        }
    }
}
