using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// View of the JSON evaluation criteria grid.
    /// </summary>
    public interface IJsonEvaluationCriteriaControlView : IBaseView
    {
        event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        #region Getter/Setter Methods

        JsonEvaluationCriteriaModel Data { get; set; }
        bool ReadOnly { get; set; }

        #endregion
    }
}
