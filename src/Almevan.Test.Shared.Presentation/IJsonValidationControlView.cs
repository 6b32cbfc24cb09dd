/*
 * JSON validation view with no events. It exposes a read/write validation detail model, shows
 * evaluation and comparison controls, and opens generator and criteria editors, returning each
 * presenter.
 */
namespace Almevan.Test.Shared.Presentation
{
    public interface IJsonValidationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        #endregion

        #region Properties

        BaseValidationDetailModel ValidationDetail { get; set; }

        #endregion

        #region Methods

        Almevan.Shared.Json.UI.Presentation.JsonEvaluationControlPresenter ShowJsonEvaluationControl();

        Almevan.Shared.Json.UI.Presentation.JsonComparisonControlPresenter ShowJsonComparisonControl();

        /// <summary>
        /// Takes the same GeneratorModel argument that other views call selectedGenerator, under
        /// another name.
        /// </summary>
        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel currentVariable, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        #endregion
    }
}
