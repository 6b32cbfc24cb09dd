/*
 * Criteria editor view that extends ICriteriaEditorView with a read-only TestCriteriaEditorModel.
 * It adds one Show method per criteria type (HL7, XML, JSON, data-set and value fields), each
 * returning the matching control's presenter.
 */
using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface ITestCriteriaEditorView : ICriteriaEditorView
    {
        TestCriteriaEditorModel TestCriteriaEditorData { get; }
        HL7FieldCriteriaTypeControlPresenter ShowHL7FieldCriteriaTypeControl();
        XMLFieldCriteriaTypeControlPresenter ShowXMLFieldCriteriaTypeControl();
        JSONFieldCriteriaTypeControlPresenter ShowJSONFieldCriteriaTypeControl();
        DataSetCriteriaTypeControlPresenter ShowDataSetCriteriaTypeControl();
        ValueFieldCriteriaTypeControlPresenter ShowValueFieldCriteriaTypeControl();
    }
}
