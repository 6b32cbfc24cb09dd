/*
 * Relays edits of encryption generator settings from its view to whoever owns the presenter. After
 * RegisterView, DisplayData binds a settings model into the view and RefreshDisplay calls the
 * view's ResetBinding. Every property change the view reports is re-raised through
 * GeneratorSettings_PropertyChanged with the view's original sender.
 */
using System;
using System.Resources;
using System.ComponentModel;

using Almevan.Server.Interface;
using Almevan.ServerAdapter;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsEncryptionControlPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Carries the view's sender and args unchanged, so subscribers see the same property name
        /// the view reported.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

        #endregion // Events
        #region Private members

        private IGeneratorSettingsEncryptionControlView _view;
        private ResourceManager _resourceManager;

        #endregion // Private members

        #region Public methods

        /// <summary>
        /// Register the encryption generator settings view
        /// </summary>
        /// <param name="view">The encryption generator settings view</param>
        public void RegisterView(IGeneratorSettingsEncryptionControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView((IBaseView)view, resourceManager);

                // Only a view accepted by the base registration is kept; otherwise _view stays
                // null and DisplayData or RefreshDisplay end in ManageException.
                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.GeneratorSettings_PropertyChanged += new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Unregister the encryption generator settings view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    // A new delegate with the same target and method removes the one added in
                    // RegisterView; any error here is swallowed.
                    this._view.GeneratorSettings_PropertyChanged -= new EventHandler<PropertyChangedEventArgs>(View_GeneratorSettings_PropertyChanged);
                }
            }
            catch { }
        }

        /// <summary>
        /// Display the specified generator settings data
        /// </summary>
        public void DisplayData(GeneratorSettingsEncryptionModel data)
        {
            try
            {
                // Needs a prior successful RegisterView; from then on the view, not this
                // presenter, holds the model.
                this._view.GeneratorSettings = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        public void RefreshDisplay()
        {
            try
            {
                this._view.ResetBinding();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }
        #endregion // Public methods

        #region View events

        /// <summary>
        /// No try/catch here, so an exception thrown by a subscriber propagates back into the
        /// view's event.
        /// </summary>
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnGeneratorSettings_PropertyChanged(sender, e);
        }

        #endregion // View events
        #region Protected methods

        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.GeneratorSettings_PropertyChanged != null)
            {
                this.GeneratorSettings_PropertyChanged(sender, e);
            }
        }

        #endregion // Protected methods
    }
}
