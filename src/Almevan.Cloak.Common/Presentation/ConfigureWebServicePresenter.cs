/*
 * Links the web service configuration dialog to its callers: it pushes the configuration model
 * into the view and re-raises each of the view's five button events with that model attached.
 * RegisterView must run first, since it stores the view and subscribes the handlers;
 * UnregisterView detaches them. Because the view binds its URL box to the same model, each event
 * carries the user's current edits. The presenter itself is the sender of every event it raises.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using ConfigureWebServiceEventArgs = Almevan.Shared.HL7.UI.Presentation.ConfigureWebServiceEventArgs;

namespace Almevan.Cloak.Common.Presentation
{
    /// <summary>
    /// Presenter of the dialog configuring the Cloak web service: forwards the export, reset, clear cache,
    /// statistics and licence requests with the configuration edited by the user.
    /// </summary>
    public class ConfigureWebServicePresenter : PresenterBase
    {
        #region Fields

        /// <summary>
        /// Set only when the base registration succeeds; every forwarding handler reads the model
        /// through it.
        /// </summary>
        private IConfigureWebServiceView _view;
        private ResourceManager _resourceManager;
        private readonly ConfigureWebServiceModel _data;

        #endregion

        #region Events

        public event EventHandler<ConfigureWebServiceEventArgs> Export_Clicked;

        public event EventHandler<ConfigureWebServiceEventArgs> ResetToDefault_Clicked;

        public event EventHandler<ConfigureWebServiceEventArgs> ClearCache_Clicked;

        public event EventHandler<ConfigureWebServiceEventArgs> GetStatistics_Clicked;

        public event EventHandler<ConfigureWebServiceEventArgs> ManageLicense_Clicked;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Configuration of the web service shown in the view.</param>
        public ConfigureWebServicePresenter(ConfigureWebServiceModel data)
        {
            // The model is kept here and handed to the view on registration.
            _data = data;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers the view and shows the configuration in it.
        /// </summary>
        public void RegisterView(IConfigureWebServiceView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides whether the view is accepted; the steps below run only if
                // IsViewRegistered reports success.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // Assigning the data makes the view rebind its controls to this model.
                    _view.ConfigureWebServiceData = _data;
                    _view.Export_Clicked += View_Export_Clicked;
                    _view.ResetToDefault_Clicked += View_ResetToDefault_Clicked;
                    _view.ClearCache_Clicked += View_ClearCache_Clicked;
                    _view.GetStatistics_Clicked += View_GetStatistics_Clicked;
                    _view.ManageLicense_Clicked += View_ManageLicense_Clicked;
                }
            }
            catch (Exception ex)
            {
                // Any failure during registration is reported as a technical error rather than
                // thrown to the caller.
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view.
        /// </summary>
        public void UnregisterView()
        {
            // Does nothing before registration; _view is not cleared, and removing handlers that
            // are no longer attached has no effect, so calling it again is harmless.
            if (_view != null)
            {
                _view.Export_Clicked -= View_Export_Clicked;
                _view.ResetToDefault_Clicked -= View_ResetToDefault_Clicked;
                _view.ClearCache_Clicked -= View_ClearCache_Clicked;
                _view.GetStatistics_Clicked -= View_GetStatistics_Clicked;
                _view.ManageLicense_Clicked -= View_ManageLicense_Clicked;
            }
        }

        #endregion

        #region View Event Handlers

        private void View_Export_Clicked(object sender, EventArgs e)
        {
            // Wraps the view's current model, the same object as _data unless the view's property
            // was changed, so subscribers receive the bound edits.
            Export_Clicked?.Invoke(this, new ConfigureWebServiceEventArgs(_view.ConfigureWebServiceData));
        }

        private void View_ResetToDefault_Clicked(object sender, EventArgs e)
        {
            ResetToDefault_Clicked?.Invoke(this, new ConfigureWebServiceEventArgs(_view.ConfigureWebServiceData));
        }

        private void View_ClearCache_Clicked(object sender, EventArgs e)
        {
            ClearCache_Clicked?.Invoke(this, new ConfigureWebServiceEventArgs(_view.ConfigureWebServiceData));
        }

        private void View_GetStatistics_Clicked(object sender, EventArgs e)
        {
            GetStatistics_Clicked?.Invoke(this, new ConfigureWebServiceEventArgs(_view.ConfigureWebServiceData));
        }

        private void View_ManageLicense_Clicked(object sender, EventArgs e)
        {
            ManageLicense_Clicked?.Invoke(this, new ConfigureWebServiceEventArgs(_view.ConfigureWebServiceData));
        }

        #endregion
    }
}
