using System;
using Almevan.Shared.UI.Presentation;
using Newtonsoft.Json.Linq;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// View of the JSON evaluation: a document and the criteria it is evaluated with.
    /// </summary>
    public interface IJsonEvaluationControlView : IBaseView
    {
        event EventHandler<JsonActionsNeededEventArgs> JsonEditor_Actions_Needed;

        #region Getter/Setter Methods

        JToken Json { get; set; }
        bool JsonReadOnly { set; }

        #endregion

        JsonEvaluationCriteriaControlPresenter ShowEvaluationCriteriaControl();
        void ResetHighlight();
        void HighlightPath(string path);
    }
}
