/*
 * Extends the shared criteria editor model with the scenario suite and reference specification id
 * that test criteria editing carries, handing the read-only flag to the base.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared.HL7;

namespace Almevan.Test.Shared.Presentation
{
    public class TestCriteriaEditorModel : CriteriaEditorModel
    {
        public TestCriteriaEditorModel(bool isReadOnly) : base(isReadOnly)
        {
        }

        public ScenarioSuiteDefinition ScenarioSuiteDefinition { get; set; }
        
        public string ReferenceSpecificationId { get; set; }
    }
}
