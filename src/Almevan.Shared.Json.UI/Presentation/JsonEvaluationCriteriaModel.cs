using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Json.Entities;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// The criteria a JSON document is evaluated with.
    /// </summary>
    public class JsonEvaluationCriteriaModel
    {
        #region Members

        private readonly BindingList<JsonEvaluationCriterionModel> _criteria = new BindingList<JsonEvaluationCriterionModel>();

        #endregion

        #region Properties

        /// <summary>
        /// The criteria, one row each.
        /// </summary>
        public BindingList<JsonEvaluationCriterionModel> Criteria => _criteria;

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the enabled criteria.
        /// </summary>
        public List<JsonEvaluationCriterion> GetCriteria()
        {
            return Criteria.Where(entry => entry.Enabled).Select(entry => entry.ToCriterion()).ToList();
        }

        #endregion
    }
}
