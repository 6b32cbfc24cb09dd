using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Json.Services;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// Presenter of the JSON evaluation: evaluates a document with criteria and highlights the paths that fail.
    /// </summary>
    public class JsonEvaluationControlPresenter : PresenterBase
    {
        #region Members

        private IJsonEvaluationControlView _view;
        private ResourceManager _resourceManager;

        #endregion
        private readonly IJsonEvaluationService _jsonEvaluationService;
        private JsonEvaluationCriteriaControlPresenter _criteriaPresenter;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonEvaluationControlPresenter"/> class.
        /// </summary>
        public JsonEvaluationControlPresenter(IJsonEvaluationService jsonEvaluationService)
        {
            _jsonEvaluationService = jsonEvaluationService;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter and shows its criteria grid.
        /// </summary>
        public void RegisterView(IJsonEvaluationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _criteriaPresenter = _view.ShowEvaluationCriteriaControl();
                    _criteriaPresenter.DisplayData(new JsonEvaluationCriteriaModel(), false);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Shows criteria in the grid.
        /// </summary>
        public void DisplayCriteria(JsonEvaluationCriteriaModel data, bool readOnly)
        {
            _criteriaPresenter.DisplayData(data, readOnly);
        }

        /// <summary>
        /// Evaluates the document with the enabled criteria, highlights the paths that fail and returns the results.
        /// </summary>
        public List<JsonEvaluationResult> Evaluate(JsonEvaluationOptions options)
        {
            _view.ResetHighlight();

            if (_view.Json == null)
            {
                return new List<JsonEvaluationResult>();
            }

            List<JsonEvaluationResult> results = _jsonEvaluationService.Evaluate(_view.Json, _criteriaPresenter.GetCriteria(), options, null).ToList();

            foreach (JsonEvaluationResult result in results.Where(entry => !entry.Succeeded && !string.IsNullOrEmpty(entry.Path)))
            {
                _view.HighlightPath(result.Path);
            }

            return results;
        }

        #endregion
    }
}
