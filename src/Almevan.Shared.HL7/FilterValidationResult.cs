/*
 * Records the outcome of checking one data filter for one instance and turns a failure into a
 * one-line message. The dictionary's keys are the objects that failed, and its values are the text
 * found in each one. Both public methods read from that dictionary, so it must not be null.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Resources;

namespace Almevan.Shared.HL7
{
    public class FilterValidationResult : ISegmentFieldValidationResult
    {
        public FilterValidationResult(int instanceId, DataFilter filter, bool validationSucceeded, Dictionary<object, string> validationFailedObjects)
        {
            InstanceId = instanceId;
            Filter = filter;
            ValidationSucceeded = validationSucceeded;
            ValidationFailedObjects = validationFailedObjects;
        }

        public int InstanceId { get; set; }
        public bool ValidationSucceeded { get; set; }
        public DataFilter Filter { get; set; }
        private Dictionary<object, string> ValidationFailedObjects { get; set; }

        public string GetDisplayValue()
        {
            string position = HL7Util.GetPositionFromSubComponent(
                Filter.Segment, null, Filter.Field, 
                Filter.FieldRepetition, Filter.Component, 
                Filter.SubComponent);
            string isType = FilterIsTypeUtil.GetValidationFailedDisplayName(Filter.IsType);
            string operationType = FilterOperationTypeUtil.GetValidationFailedDisplayName(Filter.OperationType);
            // A criteria of ABC becomes " 'ABC'" so it sits after the operation text with one
            // space; an empty criteria adds nothing.
            string criteria = string.IsNullOrEmpty(Filter.Criteria) ? string.Empty : string.Format(" '{0}'", Filter.Criteria);

            // Each empty found value shows as a placeholder, so values "X" and "" give
            // "X,<not-found or empty>"; an empty dictionary gives the placeholder alone.
            string[] foundValues = ValidationFailedObjects.Select(x => string.IsNullOrEmpty(x.Value) ? "<not-found or empty>" : x.Value).ToArray();
            string displayValue = foundValues.Any() ? string.Join(",", foundValues) : "<not-found or empty>";

            return string.Format("{0}: {1} {2}{3}, but value is '{4}'", position, isType, operationType, criteria, displayValue);
        }

        public List<object> GetValidationFailedObjects()
        {
            return ValidationFailedObjects.Keys.ToList();
        }
    }
}
