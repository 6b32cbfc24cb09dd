/*
 * Contract for a check-list validation view. It exposes two models through read/write properties
 * and raises a property-change event plus click and grid-action events for its consumer to handle.
 * It also opens generator and criteria editors and returns their presenters to the caller.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface ICheckListValidationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> CheckListValidation_PropertyChanged;

        event EventHandler<Almevan.Shared.UI.Presentation.GridViewActionsNeededEventArgs> Actions_Needed;
        event EventHandler<EventArgs> AddValidation_Clicked;
        event EventHandler<Almevan.Shared.UI.Presentation.CheckAllClickedEventArgs> CheckAllValidations_Clicked;
        /// <summary>
        /// Delete, browse and open of a single validation carry an ObjectEventArgs payload, while
        /// the bulk DeleteValidations_Clicked carries only plain EventArgs.
        /// </summary>
        event EventHandler<Almevan.Shared.ObjectEventArgs> DeleteValidation_Clicked;
        event EventHandler<EventArgs> DeleteValidations_Clicked;
        event EventHandler<Almevan.Shared.ObjectEventArgs> BrowseValidationDocument_Clicked;
        event EventHandler<Almevan.Shared.ObjectEventArgs> OpenValidationDocument_Clicked;

        #endregion

        #region Properties

        BaseValidationDetailModel ValidationDetail { get; set; }

        CheckListValidationModel CheckListValidation { get; set; }

        #endregion

        #region Methods

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        #endregion
    }
}
