/*
 * View contract for an XML validation that holds both the generic BaseValidationDetailModel and
 * the XMLValidationModel, plus a switchable ValidationType. It raises events for property changes,
 * profile browsing, type changes, basic or advanced filtering clicks and result page selection.
 * Its Show methods bring up the filter, conformance, message list, generator and criteria controls
 * and return their presenters. The filter and message list controls take an isReadOnly flag.
 */
using System;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    public interface IXMLValidationControlView : IBaseView
    {
        event EventHandler<PropertyChangedEventArgs> XMLValidation_PropertyChanged;
        event EventHandler<EventArgs> BrowseProfile_Clicked;
        event EventHandler<EventArgs> ValidationType_Changed;
        event EventHandler<ObjectEventArgs> BasicAdvancedFiltering_Clicked;

        event EventHandler<PageSelectionChangedEventArgs> Results_SelectionChanged;

        ValidationType ValidationType { get; set; }

        /// <summary>
        /// Set-only, unlike ValidationType, which can also be read.
        /// </summary>
        BasicAdvancedMode BasicAdvancedMode { set; }

        BaseValidationDetailModel ValidationDetail { get; set; }

        XMLValidationModel XMLValidation { get; set; }

        DataFilterControlPresenter ShowXMLValidationControl(bool isReadOnly);

        MessageValidationControlPresenter ShowMessageConformanceControl();

        MessageListControlPresenter ShowMessageListControl(bool isReadOnly);

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, GeneratorModel selectedGenerator, string title);

        TestCriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);
    }
}
