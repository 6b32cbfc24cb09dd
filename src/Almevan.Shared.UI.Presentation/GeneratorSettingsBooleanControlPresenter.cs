using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter which manage the Message Generator Boolean settings.
    /// </summary>
    public class GeneratorSettingsBooleanControlPresenter : PresenterBase
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public GeneratorSettingsBooleanControlPresenter() : base() { }
        #endregion Constructor

        #region Fields

        IGeneratorSettingsBooleanControlView _view;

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
        public void RegisterView(IGeneratorSettingsBooleanControlView view, System.Resources.ResourceManager resourceManager)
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
                    _view.ResetSequence_Clicked += View_ResetSequence_Clicked;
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
                    _view.ResetSequence_Clicked -= View_ResetSequence_Clicked;
                }
            }
            catch { }
        }

        /// <summary>
        /// Displays the data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void DisplayData(GeneratorSettingsBooleanModel data)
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
            try
            {
                // Do not propagate previousvalue property to source
                if (e.PropertyName != GeneratorSettingsBooleanModel.PROPERTY_PREVIOUS_VALUE)
                {
                    OnGeneratorSettings_PropertyChanged(sender, e);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Handles the ResetSequence_Clicked event of the View control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void View_ResetSequence_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.GeneratorSettings != null)
                    _view.GeneratorSettings.SequenceValue = null;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }
        #endregion Event handlers
        #region Protected Methods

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
        #endregion Protected Methods
    }
}
