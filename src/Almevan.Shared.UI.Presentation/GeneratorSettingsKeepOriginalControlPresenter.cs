/*
 * Binds a keep-original generator settings model to its view and relays the view's property
 * changes outward. DisplayData gives the model to the view, RefreshDisplay asks the view to reset
 * its binding, and each GeneratorSettings_PropertyChanged from the view is re-raised, with the
 * same sender and arguments, through this presenter's event. RegisterView must run before the
 * other methods, since they all use the stored view.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsKeepOriginalControlPresenter : PresenterBase
    {
        #region Fields
        private IGeneratorSettingsKeepOriginalControlView _view = null;
        private ResourceManager _resourceManager = null;
        #endregion

        #region Events
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        #endregion

        #region Public Methods
        public void RegisterView(IGeneratorSettingsKeepOriginalControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view is stored and hooked only if the base registration succeeded; otherwise
                // _view stays null and DisplayData or RefreshDisplay fail into ManageException.
                if (IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;

                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Detaches the handler from RegisterView; exceptions are swallowed and nothing happens if
        /// no view was stored.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.GeneratorSettings_PropertyChanged -= View_GeneratorSettings_PropertyChanged;
                }
            }
            catch { }
        }

        public void DisplayData(GeneratorSettingsKeepOriginalModel data)
        {
            try
            {
                // The model is held only by the view; this presenter keeps no reference to it.
                _view.GeneratorSettings = data;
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
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnGeneratorSettings_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Raises the event only when it has subscribers; otherwise the change is dropped.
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
