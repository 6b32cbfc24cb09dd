/*
 * Defines what a validation view exposes to its presenter: the validation detail models it shows,
 * two methods that open a generator detail or a criteria editor and return the presenter driving
 * that dialog, and events raised when properties change, validations are added, checked or
 * deleted, grid and text actions are needed, or the selected results page changes.
 */
using System;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IBasicValidationControlView : IBaseView
    {
        BaseValidationDetailModel ValidationDetail { get; set; }
        BasicValidationModel BasicValidationDetail { get; set; }

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data,
                                            GeneratorModel selectedGenerator, String title);
        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        event EventHandler<PropertyChangedEventArgs> Validations_PropertyChanged;
        event EventHandler<GridViewActionsNeededEventArgs> Validation_Actions_Needed;
        event EventHandler<EventArgs> AddValidation_Clicked;
        event EventHandler<CheckAllClickedEventArgs> CheckValidations_Clicked;
        event EventHandler<EventArgs> DeleteValidations_Clicked;
        event EventHandler<ObjectEventArgs> DeleteValidation_Clicked;
        event EventHandler<TextSelectionActionsNeededEventArgs> LastResultActions_Needed;
        event EventHandler<PageSelectionChangedEventArgs> Results_SelectionChanged;
    }
}
