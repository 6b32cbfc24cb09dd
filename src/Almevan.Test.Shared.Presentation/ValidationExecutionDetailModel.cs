/*
 * Presents one task execution as a validation detail for display, so everything it returns is read
 * from the wrapped TaskExecution. The execution may be null; each getter then returns a fixed
 * default instead of throwing. Typed lists are filtered out of the execution's single mixed
 * Validations collection. The single-validation getters return the first matching entry. The
 * ValidationDetailType and SpecificationId setters discard what is assigned, so both values always
 * reflect the execution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Validation Detail Model for Execution elements
    /// </summary>
    public class ValidationExecutionDetailModel : BaseValidationDetailModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="taskExecution">The task execution</param>
        public ValidationExecutionDetailModel(BaseTaskExecution taskExecution)
        {
            // No null check is made here; a null execution is accepted and handled by the
            // fallbacks in every getter below.
            TaskExecution = taskExecution;
        }

        /// <summary>
        /// Execution task
        /// </summary>
        public BaseTaskExecution TaskExecution { get; private set; }

        /// <summary>
        /// Get Validation Type
        /// </summary>
        public override ValidationType ValidationDetailType
        {
            get
            {
                // With no execution the type falls back to HL7, so callers that branch on
                // validation type still get a usable value.
                return TaskExecution == null ? ValidationType.HL7 : TaskExecution.ValidationType;
            }
            // Assignments are dropped; a later read still returns the execution's type or the HL7
            // fallback.
            set {}
        }

        /// <summary>
        /// Get Task Type
        /// </summary>
        public override TestElementType TaskType
        {
            get
            {
                // ManualRequest is the task type reported when there is no execution.
                return TaskExecution == null ? TestElementType.ManualRequest : TaskExecution.Type;
            }
        }

        public override string SpecificationId
        {
            get
            {
                // Returns an empty string rather than null when there is no execution, so callers
                // can use the value without a null check.
                return TaskExecution == null ? string.Empty : TaskExecution.SpecificationId;
            }
            set { }
        }

        public override bool ContainsActiveValidation
        {
            // Short-circuiting checks ContainsValidation before enumerating Validations. Any is
            // true if at least one entry is enabled; for two validations that are both disabled
            // the result is false.
            get { return TaskExecution != null && TaskExecution.ContainsValidation && TaskExecution.Validations.Any(x => x.Enabled); }
        }

        /// <summary>
        /// Get Basic Validations
        /// </summary>
        public override List<BasicValidation> BasicValidations
        {
            get
            {
                // A new list is built on each read, so adding to or removing from the result never
                // changes the execution's Validations collection.
                var returnValue = new List<BasicValidation>();

                if (TaskExecution != null && TaskExecution.ContainsValidation)
                {
                    // OfType keeps entries whose runtime type is BasicValidation or derives from
                    // it, and skips null entries and entries of other types.
                    returnValue.AddRange(TaskExecution.Validations.OfType<BasicValidation>());
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get CheckList Validations
        /// </summary>
        public override List<CheckListValidation> CheckListValidations
        {
            get
            {
                var returnValue = new List<CheckListValidation>();

                if (TaskExecution != null && TaskExecution.ContainsValidation)
                {
                    // The same type filter as for basic validations, applied to checklist entries.
                    returnValue.AddRange(TaskExecution.Validations.OfType<CheckListValidation>());
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get DataSet Validations
        /// </summary>
        public override List<DataSetValidation> DataSetValidations
        {
            get
            {
                var returnValue = new List<DataSetValidation>();

                if (TaskExecution != null && TaskExecution.ContainsValidation)
                {
                    // Only dataset entries pass the filter; with no execution or no validations
                    // the list is empty.
                    returnValue.AddRange(TaskExecution.Validations.OfType<DataSetValidation>());
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get HL7 Validations
        /// </summary>
        public override List<HL7Validation> HL7Validations
        {
            get
            {
                var returnValue = new List<HL7Validation>();

                if (TaskExecution != null && TaskExecution.ContainsValidation)
                {
                    // Matches by runtime type, not by the entry's Type value.
                    returnValue.AddRange(TaskExecution.Validations.OfType<HL7Validation>());
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get XML Validations
        /// </summary>
        public override List<XMLValidation> XMLValidations
        {
            get
            {
                var returnValue = new List<XMLValidation>();

                if (TaskExecution != null && TaskExecution.ContainsValidation)
                {
                    // The result is an empty list, never null, when there is nothing to return.
                    returnValue.AddRange(TaskExecution.Validations.OfType<XMLValidation>());
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get JSON Path Validations
        /// </summary>
        public override List<JsonPathValidation> JsonPathValidations
        {
            get
            {
                var returnValue = new List<JsonPathValidation>();

                if (TaskExecution != null && TaskExecution.ContainsValidation)
                {
                    // Works like the other list getters and returns a fresh list on every read.
                    returnValue.AddRange(TaskExecution.Validations.OfType<JsonPathValidation>());
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Get Message Conformance Validation
        /// </summary>
        public override MessageConformanceValidation MessageConformanceValidation
        {
            get
            {
                // Selects the first entry whose Type is MessageConformance and then casts it with
                // as. If that first entry is not a MessageConformanceValidation, the result is
                // null even when a later entry would match.
                return TaskExecution == null || !TaskExecution.ContainsValidation ? null : TaskExecution.Validations.FirstOrDefault(entry => entry.Type == ValidationType.MessageConformance) as MessageConformanceValidation;
            }
        }

        /// <summary>
        /// Get Message Comparison Validation
        /// </summary>
        public override MessageComparisonValidation MessageComparisonValidation
        {
            get
            {
                // Uses the same first-by-Type-then-cast lookup, so it returns null when no entry
                // has that Type.
                return TaskExecution == null || !TaskExecution.ContainsValidation ? null : TaskExecution.Validations.FirstOrDefault(entry => entry.Type == ValidationType.MessageComparison) as MessageComparisonValidation;
            }
        }

        /// <summary>
        /// Get Json Comparison Validation
        /// </summary>
        public override JsonComparisonValidation JsonComparisonValidation
        {
            get
            {
                // Same lookup by Type value, here for JsonComparison entries.
                return TaskExecution == null || !TaskExecution.ContainsValidation ? null : TaskExecution.Validations.FirstOrDefault(x => x.Type == ValidationType.JsonComparison) as JsonComparisonValidation;
            }
        }

        /// <summary>
        /// Get Http Request Result Validation
        /// </summary>
        public override HttpRequestResultValidation HttpRequestResultValidation
        {
            get
            {
                // Unlike the getters above, this one matches on runtime type through OfType, so
                // the entry's Type value plays no part.
                return TaskExecution == null || !TaskExecution.ContainsValidation ? null : TaskExecution.Validations.OfType<HttpRequestResultValidation>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Get Javascript Validation
        /// </summary>
        public override JavascriptValidation JavascriptValidation
        {
            get
            {
                // Returns the first JavascriptValidation in collection order, or null if there is
                // none.
                return TaskExecution == null || !TaskExecution.ContainsValidation ? null : TaskExecution.Validations.OfType<JavascriptValidation>().FirstOrDefault();
            }
        }
        /// <summary>
        /// Get Result
        /// </summary>
        public override string Result
        {
            get
            {
                // An empty string is returned rather than null when there is no execution.
                return TaskExecution == null ? string.Empty : TaskExecution.Result;
            }
        }
    }
}
