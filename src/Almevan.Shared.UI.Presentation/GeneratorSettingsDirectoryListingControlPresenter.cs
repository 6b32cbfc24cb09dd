/*
 * Binds a directory-listing generator settings model to its view and relays the view's property
 * changes outward. DisplayData gives the model to the view, RefreshDisplay asks the view to reset
 * its binding, and each GeneratorSettings_PropertyChanged from the view is re-raised through this
 * presenter's event of the same name. The browse button opens a folder dialog titled from the
 * resource manager and writes the picked directory into the view's model. RegisterView must run
 * before the other methods, since they all use the stored view.
 */
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsDirectoryListingControlPresenter : PresenterBase
    {
        #region Fields
        private IGeneratorSettingsDirectoryListingControlView _view = null;
        private ResourceManager _resourceManager = null;
        #endregion

        #region Events
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        #endregion

        #region Public Methods
        public void RegisterView(IGeneratorSettingsDirectoryListingControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view is stored and its events hooked only if the base registration
                // succeeded; otherwise _view stays null and later calls fail into ManageException.
                if (IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                    _view.BrowseDirectory_Clicked += View_BrowseDirectory_Clicked;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Detaches the two handlers from RegisterView; exceptions are swallowed and nothing
        /// happens if no view was stored.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                    _view.BrowseDirectory_Clicked -= View_BrowseDirectory_Clicked;
                }
            }
            catch { }
        }

        public void DisplayData(GeneratorSettingsDirectoryListingModel generatorSettings)
        {
            try
            {
                // The model is set on the view; this presenter keeps no copy, so the browse
                // handler later reads it back from the view.
                _view.GeneratorSettings = generatorSettings;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        public void RefreshDisplay()
        {
            try
            {
                _view.ResetBinding();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The original sender and arguments are passed on unchanged.
        /// </summary>
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnGeneratorSettings_PropertyChanged(sender, e);
        }

        private void View_BrowseDirectory_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The dialog title comes from the resource key looked up in the manager given at
                // registration.
                string saveDialogTitle = ResourceUtil.GetResource(this._resourceManager, "ttlGeneratorSettingsDirectoryListingControl_BrowseDirectory");
                var result = _view.ShowSelectFolderDialog(saveDialogTitle);
                // A null result or a result without an entry leaves Directory unchanged.
                if (result != null && result.OpenEntry != null)
                {
                    // The entry's display directory name is stored on the model the view currently
                    // holds.
                    _view.GeneratorSettings.Directory = result.OpenEntry.DisplayDirectoryName;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Raises the event only when it has subscribers.
        /// </summary>
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (GeneratorSettings_PropertyChanged != null)
            {
                this.GeneratorSettings_PropertyChanged(sender, e);
            }
        }
        #endregion
    }
}
