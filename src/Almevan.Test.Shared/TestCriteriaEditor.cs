/*
 * Extends CriteriaEditor for the test area. It gives typed access to the editor's model, and each
 * Show method asks the NavigationManager singleton to show a field-criteria-type control for this
 * editor and returns that control's presenter.
 */
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Test.Shared
{
    public class TestCriteriaEditor : CriteriaEditor, ITestCriteriaEditorView
    {

        #region member fields

        // The presenter associated to this control.
        private TestCriteriaEditorPresenter _presenter;

        #endregion
        
        #region Constructors

        /// <summary>
        /// The same presenter goes to the base editor and is also kept here with its specific type.
        /// </summary>
        public TestCriteriaEditor(TestCriteriaEditorPresenter presenter)
            : base(presenter)
        {
            _presenter = presenter;
        }

        #endregion

        #region Public methods

        public TestCriteriaEditorModel TestCriteriaEditorData
        {
            // The as cast yields null instead of throwing when CriteriaEditorData is null or is
            // not a TestCriteriaEditorModel.
            get { return CriteriaEditorData as TestCriteriaEditorModel; }
        }

        /// <summary>
        /// Each Show method passes this editor to NavigationManager and returns the presenter its
        /// call gives back.
        /// </summary>
        public HL7FieldCriteriaTypeControlPresenter ShowHL7FieldCriteriaTypeControl()
        {
            return NavigationManager.Instance.ShowHL7FieldCriteriaTypeControl(this);
        }

        public XMLFieldCriteriaTypeControlPresenter ShowXMLFieldCriteriaTypeControl()
        {
            return NavigationManager.Instance.ShowXMLFieldCriteriaTypeControl(this);
        }

        public JSONFieldCriteriaTypeControlPresenter ShowJSONFieldCriteriaTypeControl()
        {
            return NavigationManager.Instance.ShowJSONFieldCriteriaTypeControl(this);
        }

        public DataSetCriteriaTypeControlPresenter ShowDataSetCriteriaTypeControl()
        {
            return NavigationManager.Instance.ShowDataSetCriteriaTypeControl(this);
        }

        public ValueFieldCriteriaTypeControlPresenter ShowValueFieldCriteriaTypeControl()
        {
            return NavigationManager.Instance.ShowValueFieldCriteriaTypeControl(this);
        }

        #endregion Public methods

    }

}
