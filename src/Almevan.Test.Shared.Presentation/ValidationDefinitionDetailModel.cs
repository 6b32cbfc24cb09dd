/*
 * Presents one task definition's validation settings to an editing view. It reads and writes
 * straight through to the wrapped BaseTaskDefinition and keeps no copy of its own. Getters fall
 * back to defaults when the definition is null. List getters filter the definition's Validations
 * collection by runtime type into fresh lists. Single-entry getters find an existing entry of a
 * kind or create and append one, so reading them can change the definition. The radio-style
 * "Selected" booleans switch ValidationDetailType after OnPropertyChanging agrees, then raise a
 * change notification under their own name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation {
    /// <summary>
    /// View model over a single BaseTaskDefinition; every value it exposes is read from or written
    /// to that definition on each access.
    /// </summary>
    public class ValidationDefinitionDetailModel : BaseValidationDetailModel {
        #region constants
        /// <summary>
        /// Property names passed to OnPropertyChanged by the matching "Selected" setters below;
        /// each string equals the name of the property it announces.
        /// </summary>
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_BASIC_SELECTED = "ValidationDetailTypeBasicSelected";
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_CHECK_LIST_SELECTED = "ValidationDetailTypeCheckListSelected";
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_DATA_SET_SELECTED = "ValidationDetailTypeDataSetSelected";
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_ER7_SELECTED = "ValidationDetailTypeER7Selected";
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_XML_SELECTED = "ValidationDetailTypeXMLSelected";
    	public const string PROPERTY_VALIDATION_DETAIL_TYPE_JSON_SELECTED = "ValidationDetailTypeJsonSelected";
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_HTTP_SELECTED = "ValidationDetailTypeHttpSelected";
        public const string PROPERTY_VALIDATION_DETAIL_TYPE_JAVASCRIPT_SELECTED = "ValidationDetailTypeJavascriptSelected";

        /// <summary>
        /// Names announced when the conformance flag, message count and expected status code
        /// change.
        /// </summary>
        public const string PROPERTY_USE_MESSAGE_CONFORMANCE_VALIDATION = "UseMessageConformanceValidation";
        public const string PROPERTY_USE_EXPECTED_MESSAGE_COUNT = "UseExpectedMessageCount";
        public const string PROPERTY_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";
        public const string PROPERTY_EXPECTED_STATUS_CODE = "ExpectedStatusCode";
        #endregion // constants

        /// <summary>
        /// A null taskDefinition is accepted: getters then return their defaults and the guarded
        /// setters do nothing.
        /// </summary>
        public ValidationDefinitionDetailModel(BaseTaskDefinition taskDefinition) : base() {
            this.TaskDefinition = taskDefinition;
        }

        #region properties
        /// <summary>
        /// The data validation task to be edited
        /// </summary>
        public BaseTaskDefinition TaskDefinition { get; private set; }

        public ScenarioSuiteDefinition ScenarioSuite { get; set; }

        /// <summary>
        /// Without a definition the type reads as Default. The setter writes only when the value
        /// differs and raises no notification itself; the "Selected" setters raise their own.
        /// </summary>
        public override ValidationType ValidationDetailType {
            get {
                if (TaskDefinition == null)
                    return ValidationType.Default;

                return TaskDefinition.ValidationType;
            }
            set {
                if (IsReadOnly)
                    return;

                if (TaskDefinition != null) {
                    if (value != ValidationDetailType) {
                        TaskDefinition.ValidationType = value;
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to Validation when there is no definition, otherwise reports the definition's
        /// own Type.
        /// </summary>
        public override TestElementType TaskType {
            get {
                if (this.TaskDefinition == null)
                    return TestElementType.Validation;

                return this.TaskDefinition.Type;
            }
        }

        /// <summary>
        /// The setter writes the id, then calls ResetSpecification, then notifies, so change
        /// handlers run after the reset. An unchanged value skips all three steps.
        /// </summary>
        public override String SpecificationId {
            get {
                if (TaskDefinition == null) {
                    return String.Empty;
                }
                return TaskDefinition.SpecificationId;
            }
            set {
                if (IsReadOnly) {
                    return;
                }

                if (TaskDefinition == null) {
                    return;
                }

                if (value != SpecificationId) {
                    this.TaskDefinition.SpecificationId = value;
                    ResetSpecification();
                    OnPropertyChanged(PROPERTY_SPECIFICATION_ID);
                }
            }
        }

        /// <summary>
        /// True as soon as one entry has Enabled set. ContainsValidation is checked first, so
        /// Validations is not enumerated when the definition reports none.
        /// </summary>
        public override Boolean ContainsActiveValidation {
            get {
                if (TaskDefinition != null && TaskDefinition.ContainsValidation)
                    return TaskDefinition.Validations.Any(x => x.Enabled);
                return false;
            }
        }

        /// <summary>
        /// Each call builds a new list, so adding to or removing from the returned list leaves the
        /// definition's Validations unchanged. An empty list comes back when there is no definition
        /// or no validation.
        /// </summary>
        public override List<BasicValidation> BasicValidations {
            get {
                List<BasicValidation> retVal = new List<BasicValidation>();
                if (TaskDefinition != null && TaskDefinition.ContainsValidation) {
                    retVal.AddRange(TaskDefinition.Validations.OfType<BasicValidation>());
                }
                return retVal;
            }
        }

        public override List<CheckListValidation> CheckListValidations {
            get {
                List<CheckListValidation> retVal = new List<CheckListValidation>();
                if (TaskDefinition != null && TaskDefinition.ContainsValidation) {
                    retVal.AddRange(TaskDefinition.Validations.OfType<CheckListValidation>());
                }
                return retVal;
            }
        }

        public override List<DataSetValidation> DataSetValidations {
            get {
                List<DataSetValidation> retVal = new List<DataSetValidation>();
                if (TaskDefinition != null && TaskDefinition.ContainsValidation) {
                    retVal.AddRange(TaskDefinition.Validations.OfType<DataSetValidation>());
                }
                return retVal;
            }
        }

        /// <summary>
        /// Collects the HL7Validation entries; the ER7 radio option below selects the matching HL7
        /// type.
        /// </summary>
        public override List<HL7Validation> HL7Validations {
            get {
                List<HL7Validation> retVal = new List<HL7Validation>();
                if (TaskDefinition != null && TaskDefinition.ContainsValidation) {
                    retVal.AddRange(TaskDefinition.Validations.OfType<HL7Validation>());
                }
                return retVal;
            }
        }

        public override List<XMLValidation> XMLValidations {
            get {
                List<XMLValidation> retVal = new List<XMLValidation>();
                if (TaskDefinition != null && TaskDefinition.ContainsValidation) {
                    retVal.AddRange(TaskDefinition.Validations.OfType<XMLValidation>());
                }
                return retVal;
            }
        }

		/// <summary>
		/// Same filtering as the other list getters, for JsonPathValidation entries.
		/// </summary>
		public override List<JsonPathValidation> JsonPathValidations {
			get {
				var retVal = new List<JsonPathValidation>();
				if (TaskDefinition != null && TaskDefinition.ContainsValidation)
				{
					retVal.AddRange(TaskDefinition.Validations.OfType<JsonPathValidation>());
				}
				return retVal;
			}
		}

        /// <summary>
        /// Matches on the Type field and then casts with as. When nothing matches, or the matching
        /// entry is another class, a new MessageConformanceValidation is appended to the
        /// definition. Reading therefore mutates Validations, and the result is null only when
        /// there is no definition.
        /// </summary>
        public override MessageConformanceValidation MessageConformanceValidation {
            get {
                MessageConformanceValidation retVal = null;
                if (TaskDefinition != null) {
                    retVal = TaskDefinition.Validations
                        .FirstOrDefault(entry => entry.Type == ValidationType.MessageConformance) as MessageConformanceValidation;

                    if (retVal == null) {
                        retVal = new MessageConformanceValidation();
                        TaskDefinition.Validations.Add(retVal);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Same find-or-append pattern, keyed on ValidationType.MessageComparison.
        /// </summary>
        public override MessageComparisonValidation MessageComparisonValidation {
            get {
                MessageComparisonValidation retVal = null;
                if (TaskDefinition != null) {
                    retVal = TaskDefinition.Validations
                        .FirstOrDefault(entry => entry.Type == ValidationType.MessageComparison) as MessageComparisonValidation;

                    if (retVal == null)
                    {
                        retVal = new MessageComparisonValidation();
                        TaskDefinition.Validations.Add(retVal);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Same find-or-append pattern, keyed on ValidationType.JsonComparison.
        /// </summary>
        public override JsonComparisonValidation JsonComparisonValidation {
            get {
                JsonComparisonValidation retVal = null;
                if (TaskDefinition != null) {
                    retVal = TaskDefinition.Validations
                        .FirstOrDefault(entry => entry.Type == ValidationType.JsonComparison) as JsonComparisonValidation;

                    if (retVal == null)
                    {
                        retVal = new JsonComparisonValidation();
                        TaskDefinition.Validations.Add(retVal);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Unlike the getters above, this matches by class through OfType rather than by the Type
        /// field. An entry it creates starts with Enabled set to true.
        /// </summary>
        public override HttpRequestResultValidation HttpRequestResultValidation
        {
            get
            {
                HttpRequestResultValidation retVal = null;
                if (TaskDefinition != null)
                {
                    retVal = TaskDefinition.Validations
                                        .OfType<HttpRequestResultValidation>()
                                        .FirstOrDefault();

                    if (retVal == null)
                    {
                        retVal = new HttpRequestResultValidation
                                     {
                                         Enabled = true
                                     }
                                     ;
                        TaskDefinition.Validations.Add(retVal);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Find-or-append by class like the HTTP getter; a newly created entry is enabled from the
        /// start.
        /// </summary>
        public override JavascriptValidation JavascriptValidation
        {
            get
            {
                JavascriptValidation retVal = null;
                if (TaskDefinition != null)
                {
                    retVal = TaskDefinition.Validations
                                        .OfType<JavascriptValidation>()
                                        .FirstOrDefault();

                    if (retVal == null)
                    {
                        retVal = new JavascriptValidation
                                     {
                                         Enabled = true
                                     };

                        TaskDefinition.Validations.Add(retVal);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Text of the definition's last execution, or an empty string when there is no definition.
        /// </summary>
        public override String Result {
            get {
                if (TaskDefinition == null) {
                    return string.Empty;
                }
                return TaskDefinition.LastExecutionResult;
            }
        }

        /// <summary>
        /// Acts only on a true assignment, so the false a radio group sends to the previously
        /// checked option is ignored. OnPropertyChanging receives the old and new type and can veto
        /// the switch. For example, with type CheckList, checking Basic calls OnPropertyChanging(…,
        /// CheckList, Default); if it returns true, the type becomes Default and only the Basic
        /// name is announced.
        /// </summary>
        public Boolean ValidationDetailTypeBasicSelected {
            get {
                return ValidationDetailType.Equals(ValidationType.Default);
            }

            set {
                if (!IsReadOnly & value) {
                    if (ValidationDetailTypeBasicSelected == false) {
                        if (OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.Default)) {
                            ValidationDetailType = ValidationType.Default;
                            OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_BASIC_SELECTED);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same radio rules as the Basic option, targeting ValidationType.CheckList.
        /// </summary>
        public Boolean ValidationDetailTypeCheckListSelected {
            get {
                return ValidationDetailType.Equals(ValidationType.CheckList);
            }

            set {
                if (!IsReadOnly & value) {
                    if (ValidationDetailTypeCheckListSelected == false) {
                        if (OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.CheckList)) {
                            ValidationDetailType = ValidationType.CheckList;
                            OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_CHECK_LIST_SELECTED);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same radio rules, targeting ValidationType.DataSet.
        /// </summary>
        public Boolean ValidationDetailTypeDataSetSelected {
            get {
                return ValidationDetailType.Equals(ValidationType.DataSet);
            }

            set {
                if (!IsReadOnly & value) {
                    if (ValidationDetailTypeDataSetSelected == false) {
                        if (OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.DataSet)) {
                            ValidationDetailType = ValidationType.DataSet;
                            OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_DATA_SET_SELECTED);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The ER7 option is backed by ValidationType.HL7.
        /// </summary>
        public Boolean ValidationDetailTypeER7Selected {
            get {
                return ValidationDetailType.Equals(ValidationType.HL7);
            }

            set {
                if (!IsReadOnly & value) {
                    if (ValidationDetailTypeER7Selected == false) {
                        if (OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.HL7)) {
                            ValidationDetailType = ValidationType.HL7;
                            OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_ER7_SELECTED);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same radio rules, targeting ValidationType.XML.
        /// </summary>
        public Boolean ValidationDetailTypeXMLSelected {
            get {
                return ValidationDetailType.Equals(ValidationType.XML);
            }

            set {
                if (!IsReadOnly & value) {
                    if (ValidationDetailTypeXMLSelected == false) {
                        if (OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.XML)) {
                            ValidationDetailType = ValidationType.XML;
                            OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_XML_SELECTED);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Same radio rules, targeting ValidationType.Json.
		/// </summary>
		public Boolean ValidationDetailTypeJsonSelected
		{
			get
			{
				return ValidationDetailType.Equals(ValidationType.Json);
			}

			set
			{
				if (!IsReadOnly & value)
				{
					if (ValidationDetailTypeJsonSelected == false)
					{
						if (OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.Json))
						{
							ValidationDetailType = ValidationType.Json;
							OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_JSON_SELECTED);
						}
					}
				}
			}
		}

        public Boolean ValidationDetailTypeHttpSelected
        {
            get
            {
                return ValidationDetailType.Equals(ValidationType.HttpRequestResult);
            }

            set
            {
                // The same four conditions as the nested form above, folded into one guard.
                // Short-circuiting means OnPropertyChanging runs only after the read-only,
                // false-value and already-selected checks have all passed.
                if (IsReadOnly || !value || ValidationDetailTypeHttpSelected || !OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.HttpRequestResult))
                    return;

                ValidationDetailType = ValidationType.HttpRequestResult;
                OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_HTTP_SELECTED);
            }
        }

        public Boolean ValidationDetailTypeJavascriptSelected
        {
            get
            {
                return ValidationDetailType.Equals(ValidationType.Javascript);
            }

            set
            {
                // Same single-guard form as the HTTP option, for ValidationType.Javascript.
                if (IsReadOnly || !value || ValidationDetailTypeJavascriptSelected || !OnPropertyChanging(PROPERTY_VALIDATION_DETAIL_TYPE, ValidationDetailType, ValidationType.Javascript))
                    return;

                ValidationDetailType = ValidationType.Javascript;
                OnPropertyChanged(PROPERTY_VALIDATION_DETAIL_TYPE_JAVASCRIPT_SELECTED);
            }
        }

        /// <summary>
        /// Goes through the MessageConformanceValidation getter, so even reading this flag appends
        /// a conformance entry to a definition that lacks one.
        /// </summary>
        public Boolean UseMessageConformanceValidation {
            get {
                MessageConformanceValidation validation = MessageConformanceValidation;
                return validation != null && validation.Enabled;
            }
            set {
                // The definition is checked here because the getter returns null without one. A
                // notification is raised only when Enabled actually flips.
                if (IsReadOnly || TaskDefinition == null) {
                    return;
                }

                MessageConformanceValidation validation = MessageConformanceValidation;
                if (validation != null && value != validation.Enabled) {
                    validation.Enabled = value;
                    OnPropertyChanged(PROPERTY_USE_MESSAGE_CONFORMANCE_VALIDATION);
                }
            }
        }

        /// <summary>
        /// Derived entirely from ExpectedMessageCount: the feature counts as on whenever that text
        /// is non-empty.
        /// </summary>
        public Boolean UseExpectedMessageCount {
            get {
                return !string.IsNullOrEmpty(ExpectedMessageCount);
            }
            set {
                if (IsReadOnly || value == UseExpectedMessageCount) {
                    return;
                }

                // Switching on seeds a count of "1". Switching off writes an empty string, which
                // the count setter stores as -1, meaning unset.
                ExpectedMessageCount = value ? "1" : string.Empty;
            }
        }

        /// <summary>
        /// Any negative stored count means unset and shows as empty text. For example, a stored 3
        /// yields "3" and a stored -1 yields "".
        /// </summary>
        public String ExpectedMessageCount {
            get {
                int value = -1;
                if (TaskDefinition != null) {
                    value = TaskDefinition.ExpectedMessageCount;
                }

                if (value < 0) {
                    return string.Empty;
                }

                return value.ToString();
            }
            set {
                // Null is treated as empty, so clearing the field reaches the same -1 path as
                // switching the feature off.
                value = value ?? string.Empty;

                // The comparison is on text, so "03" differs from the current "3" and continues on
                // to be parsed and announced.
                if (IsReadOnly || value == ExpectedMessageCount || TaskDefinition == null) {
                    return;
                }

                // Text goes through FormatUtil.TryParseInt with -1 as the fallback passed in, and
                // the notification follows the write.
                TaskDefinition.ExpectedMessageCount = FormatUtil.TryParseInt(value, -1);
                OnPropertyChanged(PROPERTY_EXPECTED_MESSAGE_COUNT);
            }
        }

        /// <summary>
        /// Reads and writes through the HttpRequestResultValidation getter, which appends an HTTP
        /// entry when the definition lacks one. A definition must be present, since without one
        /// that getter returns null before ExpectedStatusCode is accessed.
        /// </summary>
        public System.Net.HttpStatusCode ExpectedStatusCode {
            get {
                return HttpRequestResultValidation.ExpectedStatusCode;
            }
            set {
                // Notifies only when the code actually changes; each comparison re-reads the
                // current value through the getter.
                if (value != ExpectedStatusCode) {
                    HttpRequestResultValidation.ExpectedStatusCode = value;
                    OnPropertyChanged(PROPERTY_EXPECTED_STATUS_CODE);
                }
            }
        }

        #endregion // properties
    }
}
