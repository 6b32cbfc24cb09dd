using System;
using System.Resources;
using System.Linq;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Json.Services;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// Presenter of the JSON comparison: compares the base and the compared document with the comparison options.
    /// </summary>
    public class JsonComparisonControlPresenter : PresenterBase
    {
        #region Members

        private IJsonComparisonControlView _view;
        private ResourceManager _resourceManager;

        #endregion
        private readonly IJsonComparisonService _jsonComparisonService;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonControlPresenter"/> class.
        /// </summary>
        public JsonComparisonControlPresenter(IJsonComparisonService jsonComparisonService)
        {
            _jsonComparisonService = jsonComparisonService;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IJsonComparisonControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Refresh_Clicked += View_Refresh_Clicked;
                    _view.Options_Clicked += View_Options_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Refresh_Clicked -= View_Refresh_Clicked;
                _view.Options_Clicked -= View_Options_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Compares the two documents and shows their differences.
        /// </summary>
        public void Compare()
        {
            _view.Differences = _view.BaseJson != null && _view.CompareToJson != null
                ? _jsonComparisonService.Compare(_view.BaseJson, _view.CompareToJson, _view.Options)
                : Enumerable.Empty<IJsonDifference>();
        }

        #endregion

        #region Event handlers

        private void View_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                Compare();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Options_Clicked(object sender, EventArgs e)
        {
            try
            {
                JsonComparisonOptionsControlPresenter optionsPresenter = _view.ShowJsonComparisonOptionsControl();
                optionsPresenter.Closed += OptionsPresenter_Closed;
                optionsPresenter.DisplayData(new JsonComparisonOptionsModel(_view.Options));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void OptionsPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                ((JsonComparisonOptionsControlPresenter)sender).Closed -= OptionsPresenter_Closed;

                if (_view != null)
                {
                    _view.RefreshOptionsButton();
                    Compare();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        #endregion
    }
}
