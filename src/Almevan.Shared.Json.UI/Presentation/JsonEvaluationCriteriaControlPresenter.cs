using System;
using System.Resources;
using System.Collections.Generic;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// Presenter of the JSON evaluation criteria grid.
    /// </summary>
    public class JsonEvaluationCriteriaControlPresenter : PresenterBase
    {
        #region Members

        private IJsonEvaluationCriteriaControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IJsonEvaluationCriteriaControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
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
            _view = null;
        }

        /// <summary>
        /// Shows criteria.
        /// </summary>
        public void DisplayData(JsonEvaluationCriteriaModel data, bool readOnly)
        {
            _view.Data = data;
            _view.ReadOnly = readOnly;
        }

        /// <summary>
        /// Returns the enabled criteria.
        /// </summary>
        public List<JsonEvaluationCriterion> GetCriteria()
        {
            return _view.Data != null ? _view.Data.GetCriteria() : new List<JsonEvaluationCriterion>();
        }

        #endregion
    }
}
