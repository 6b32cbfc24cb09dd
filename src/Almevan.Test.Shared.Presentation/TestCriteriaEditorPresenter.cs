/*
 * Specializes the general criteria editor for tests. It limits the choices to five criteria types
 * with HL7Field preselected. When a type is chosen, it asks a test-specific view for the matching
 * sub-control, builds that control's model from the test's read-only flag and scenario suite, and
 * loads the current criteria into it. Views that do not implement ITestCriteriaEditorView get only
 * the base behavior.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using System;
using System.Collections.Generic;

namespace Almevan.Test.Shared.Presentation
{
	public class TestCriteriaEditorPresenter : CriteriaEditorPresenter
	{
		public TestCriteriaEditorPresenter(TestCriteriaEditorModel data) : base(data)
		{
		}

		protected override void InitializeDisplay()
		{
			try
			{
				// This list sets which criteria types the view offers, in this order.
				_view.CriteriaTypes = new List<CriteriaType>
				{
					CriteriaType.HL7Field, CriteriaType.XMLField, CriteriaType.JSONField, CriteriaType.DataSetField, CriteriaType.ValueField
				};
				// The type is preselected on the data after the list is set, so the default is one
				// of the offered types.
				_data.CriteriaType = CriteriaType.HL7Field;


			}
			catch (Exception ex)
			{

				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		protected override void ShowCriteriaTypeControl(CriteriaType type)
		{
			// The base implementation runs first; a matching branch below then replaces
			// _criteriaTypePresenter with the test-specific control.
			base.ShowCriteriaTypeControl(type);
			if (_view is ITestCriteriaEditorView)
			{
				var view = _view as ITestCriteriaEditorView;
				bool isReadOnly = view.TestCriteriaEditorData.IsReadOnly;
				var scenarioSuite = view.TestCriteriaEditorData.ScenarioSuiteDefinition;
				// Only the HL7 and XML models also receive the ReferenceSpecificationId; the JSON,
				// DataSet and Value models get just the read-only flag and the scenario suite. A
				// type with no branch leaves only the base behavior.
				if (type == CriteriaType.HL7Field)
				{
					_criteriaTypePresenter = view.ShowHL7FieldCriteriaTypeControl();

					string refSpec = view.TestCriteriaEditorData.ReferenceSpecificationId;
					HL7FieldCriteriaTypeModel hL7FieldCriteriaTypeData = new HL7FieldCriteriaTypeModel(isReadOnly,scenarioSuite, refSpec);

					((HL7FieldCriteriaTypeControlPresenter)_criteriaTypePresenter).DisplayData(hL7FieldCriteriaTypeData);
					((HL7FieldCriteriaTypeControlPresenter)_criteriaTypePresenter).SetValue(_view.CriteriaEditorData.Criteria);
				}
				else if (type == CriteriaType.XMLField)
				{

					_criteriaTypePresenter = view.ShowXMLFieldCriteriaTypeControl();
					string refSpec = view.TestCriteriaEditorData.ReferenceSpecificationId;
					XMLFieldCriteriaTypeModel xMLFieldCriteriaTypeData = new XMLFieldCriteriaTypeModel(isReadOnly,scenarioSuite, refSpec);

					((XMLFieldCriteriaTypeControlPresenter)_criteriaTypePresenter).DisplayData(xMLFieldCriteriaTypeData);
					((XMLFieldCriteriaTypeControlPresenter)_criteriaTypePresenter).SetValue(_view.CriteriaEditorData.Criteria);
				}
				else if (type == CriteriaType.JSONField)
				{
					_criteriaTypePresenter = view.ShowJSONFieldCriteriaTypeControl();
					JSONFieldCriteriaTypeModel jSONFieldCriteriaTypeData = new JSONFieldCriteriaTypeModel(isReadOnly, scenarioSuite);

					((JSONFieldCriteriaTypeControlPresenter)_criteriaTypePresenter).DisplayData(jSONFieldCriteriaTypeData);
					((JSONFieldCriteriaTypeControlPresenter)_criteriaTypePresenter).SetValue(_view.CriteriaEditorData.Criteria);
				}
				else if (type == CriteriaType.DataSetField)
				{
					_criteriaTypePresenter = view.ShowDataSetCriteriaTypeControl();
					DataSetCriteriaTypeModel dataSetCriteriaTypeData = new DataSetCriteriaTypeModel(isReadOnly, scenarioSuite);

					((DataSetCriteriaTypeControlPresenter)_criteriaTypePresenter).DisplayData(dataSetCriteriaTypeData);
					((DataSetCriteriaTypeControlPresenter)_criteriaTypePresenter).SetValue(_view.CriteriaEditorData.Criteria);
				}
				else if (type == CriteriaType.ValueField)
				{
					_criteriaTypePresenter = view.ShowValueFieldCriteriaTypeControl();
					ValueFieldCriteriaTypeModel jSONFieldCriteriaTypeData = new ValueFieldCriteriaTypeModel(isReadOnly, scenarioSuite);

					((ValueFieldCriteriaTypeControlPresenter)_criteriaTypePresenter).DisplayData(jSONFieldCriteriaTypeData);
					// As in the other branches, DisplayData with the new model comes first, then
					// SetValue with the editor's current Criteria, here called through the base
					// presenter type.
					_criteriaTypePresenter.SetValue(_view.CriteriaEditorData.Criteria);
				}
			}
		}
	}
}
