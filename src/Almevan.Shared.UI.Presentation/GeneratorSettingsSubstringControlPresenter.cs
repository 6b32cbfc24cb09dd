using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter which manage the Message Generator Substring settings.
    /// </summary>
    public class GeneratorSettingsSubstringControlPresenter : PresenterBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GeneratorSettingsSubstringControlPresenter() : base() { }
        #endregion Constructor

        #region Fields

        IGeneratorSettingsSubstringControlView _view;

        // Resource
        ResourceManager _resourceManager;
        #endregion Fields

        #region Events

        public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;
        #endregion Events

        #region Public Methods

        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">View to register to the presenter.</param>
        /// <param name="resourceManager">The resource manager.</param>
        public void RegisterView(IGeneratorSettingsSubstringControlView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Do not bind view events if view is not registered
                if (this.IsViewRegistered)
                {
                    // Set the references
                    _view = view;
                    _resourceManager = resourceManager;

                    // Set the events        
                    _view.GeneratorSettings_PropertyChanged += View_GeneratorSettings_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view.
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

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void DisplayData(GeneratorSettingsSubstringModel data)
        {
            try
            {
                _view.GeneratorSettings = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Refreshes the display.
        /// </summary>     
        public void RefreshDisplay()
        {
            try
            {
                _view.ResetBinding();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion Public Methods
        #region Event handlers

        /// <summary>
        /// Handles the GeneratorSettings_PropertyChanged event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void View_GeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnGeneratorSettings_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Raises the <see cref="E:GeneratorSettings_PropertyChanged" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (GeneratorSettings_PropertyChanged != null)
                GeneratorSettings_PropertyChanged(sender, e);
        }
        #endregion Event handlers
    }
}
