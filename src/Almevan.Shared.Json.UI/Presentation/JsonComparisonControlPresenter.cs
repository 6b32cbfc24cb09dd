/*
 * Keeps a comparison view's list of differences in step with its two JSON documents and its
 * options. RegisterView attaches handlers for refresh, options and base edits, and UnregisterView
 * detaches them. DisplayData fills the view and runs a first comparison. Compare reads both
 * documents and the options back from the view and passes them to the comparison service. When the
 * options dialog closes, the options button is refreshed and the documents are compared again.
 * Edits to the base are only relayed to this presenter's own subscribers and do not trigger a
 * comparison.
 */
using System;
using System.Resources;
using System.Linq;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Json.Services;
using Almevan.Shared.UI.Presentation;
using Newtonsoft.Json.Linq;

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
        /// <summary>
        /// Set once in the constructor; Compare calls it only when both documents are present in
        /// the view.
        /// </summary>
        private readonly IJsonComparisonService _jsonComparisonService;

        #region Events

        /// <summary>
        /// Raised when the base document is edited.
        /// </summary>
        public event EventHandler<ObjectEventArgs<JToken>> BaseJson_Changed;

        #endregion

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

                // The view is stored and its handlers attached only when the base class reports a
                // successful registration; otherwise _view is left unchanged.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Refresh_Clicked += View_Refresh_Clicked;
                    _view.Options_Clicked += View_Options_Clicked;
                    _view.BaseJson_Changed += View_BaseJson_Changed;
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
            // Handlers are detached before the reference is cleared, so the view no longer calls
            // into this presenter; a second call does nothing more because of the null check.
            if (_view != null)
            {
                _view.Refresh_Clicked -= View_Refresh_Clicked;
                _view.Options_Clicked -= View_Options_Clicked;
                _view.BaseJson_Changed -= View_BaseJson_Changed;
            }

            _view = null;
        }

        /// <summary>
        /// Shows the base and the compared document, compared with the options; the base is edited unless read only.
        /// </summary>
        public void DisplayData(JToken baseJson, JToken compareToJson, JsonComparisonOptions options, bool readOnly)
        {
            // Everything is written to the view first, because Compare reads the documents and the
            // options back from the view rather than from these arguments.
            _view.BaseJson = baseJson;
            _view.CompareToJson = compareToJson;
            _view.BaseJsonReadOnly = readOnly;
            // The compared document is always read only, and only the base follows the readOnly
            // argument.
            _view.CompareToJsonReadOnly = true;
            _view.Options = options;
            Compare();
        }

        /// <summary>
        /// Compares the two documents and shows their differences.
        /// </summary>
        public void Compare()
        {
            // If either document is missing the list is emptied instead of calling the service,
            // e.g. a null CompareToJson clears the grid.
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

        private void View_BaseJson_Changed(object sender, ObjectEventArgs<JToken> e)
        {
            try
            {
                // The edit is relayed with this presenter as sender, and no comparison runs here;
                // the differences update on refresh or when the options dialog closes.
                BaseJson_Changed?.Invoke(this, e);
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
                // The handler is attached before DisplayData so that closing is always observed,
                // and the handler detaches itself once the dialog closes.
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

                // The dialog can close after this presenter's view was unregistered, so the check
                // skips refreshing and comparing when there is no view left.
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
