/*
 * Data-set validation view carrying two read/write models, a validation detail and a data-set
 * validation. It raises property-change, mode-switch, grid-action, add, check-all, delete and
 * result page-selection events. It also hosts a data-set control and opens generator and criteria
 * editors, returning each presenter to the caller.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IDataSetValidationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> DataSetValidationDetail_PropertyChanged;

        event EventHandler<Almevan.Shared.ObjectEventArgs> BasicAdvancedMode_Clicked;
        event EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs> Actions_Needed;
        event EventHandler<EventArgs> AddValidation_Clicked;
        event EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs> CheckAllValidations_Clicked;
        event EventHandler<Almevan.Shared.ObjectEventArgs> DeleteValidation_Clicked;
        event EventHandler<EventArgs> DeleteValidations_Clicked;
        event EventHandler<Almevan.Shared.UI.Presentation.PageSelectionChangedEventArgs> Results_SelectionChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Set-only, so the consumer pushes the current basic or advanced mode into the view and
        /// cannot read it back from there.
        /// </summary>
        Almevan.Shared.UI.Presentation.BasicAdvancedMode BasicAdvancedMode { set; }

        BaseValidationDetailModel ValidationDetail { get; set; }

        DataSetValidationModel DataSetValidationDetail { get; set; }

        #endregion

        #region Methods

        Almevan.Shared.UI.Presentation.DataSetControlPresenter ShowDataSetControl();
        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        #endregion
    }
}
