using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// View of the JSON comparison options: the JSON paths included in or excluded from the comparison.
    /// </summary>
    public interface IJsonComparisonOptionsControlView : IBaseView
    {
        #region Getter/Setter Methods

        JsonComparisonOptionsModel Data { get; set; }

        #endregion
    }
}
