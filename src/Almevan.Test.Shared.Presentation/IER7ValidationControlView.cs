/*
 * Declares what an ER7 validation view offers to its caller. The view reports user actions and
 * property changes through events. It holds the validation type and the detail and ER7 models as
 * properties the caller reads and assigns. Its Show methods open child controls or dialogs, and
 * each one returns the presenter of what it opened, so the caller can keep working with it.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IER7ValidationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> ER7Validation_PropertyChanged;

        event EventHandler<EventArgs> BrowseProfile_Clicked;
        event EventHandler<EventArgs> ValidationType_Changed;
        /// <summary>
        /// Unlike the plain click events above, this one carries an ObjectEventArgs, so the handler
        /// gets a value along with the click.
        /// </summary>
        event EventHandler<Almevan.Shared.ObjectEventArgs> BasicAdvancedFiltering_Clicked;
        event EventHandler<Almevan.Shared.UI.Presentation.PageSelectionChangedEventArgs> Results_SelectionChanged;
        #endregion

        #region Properties

        Almevan.Test.BusinessObject.ValidationType ValidationType { get; set; }
        /// <summary>
        /// This property is set-only, so the caller cannot read the current mode back through this
        /// interface.
        /// </summary>
        Almevan.Shared.UI.Presentation.BasicAdvancedMode BasicAdvancedMode { set; }
        BaseValidationDetailModel ValidationDetail { get; set; }
        ER7ValidationModel ER7Validation { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The isReadOnly flag lets the same control be shown either as editable or as view-only.
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.DataFilterControlPresenter ShowHL7ValidationControl(bool isReadOnly);

        Almevan.Shared.HL7.UI.Presentation.MessageValidationControlPresenter ShowMessageConformanceControl();

        Almevan.Shared.HL7.UI.Presentation.MessageGapAnalysisControlPresenter ShowMessageComparisonControl(Almevan.Shared.HL7.UI.Presentation.MessageGapAnalysisConfigModel data);

        Almevan.Shared.HL7.UI.Presentation.LogMessageListControlPresenter ShowMessageListControl(bool isReadOnly);

        Almevan.Shared.HL7.UI.Presentation.HL7MessageEditorPresenter ShowHL7MessageEditor(Almevan.Shared.HL7.UI.Presentation.HL7MessageEditorModel data);

        /// <summary>
        /// The view receives the selected specification id so that the selection can start from it.
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.SelectMessagePresenter ShowSelectMessage(string selectedSpecificationId);

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        Almevan.Shared.HL7.UI.Presentation.HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(Almevan.Shared.HL7.UI.Presentation.LogReferenceSelectionModel data);

        #endregion
    }
}
