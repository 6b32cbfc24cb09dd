/*
 * Combines the results of a grouping's child checks, which may be filters or nested groups, into
 * one result. The display text recurses into failed children only and joins them with the group's
 * operator, while the failed-object list gathers objects from every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class GroupValidationResult : ISegmentFieldValidationResult
    {
        public GroupValidationResult(int instanceId, DataFilterGrouping group, bool validationSucceeded, IEnumerable<ISegmentFieldValidationResult> validationsFailed)
        {
            InstanceId = instanceId;
            Group = group;
            ValidationSucceeded = validationSucceeded;
            ValidationsFailed = validationsFailed;
        }

        public int InstanceId { get; set; }
        public bool ValidationSucceeded { get; set; }
        private DataFilterGrouping Group { get; set; }
        private IEnumerable<ISegmentFieldValidationResult> ValidationsFailed { get; set; }

        public string GetDisplayValue()
        {
            string[] failedDisplayValues = ValidationsFailed.Where(x => !x.ValidationSucceeded).Select(x => x.GetDisplayValue()).ToArray();
            // With two failed children A and B and operator display name D, this yields "A D ", a
            // newline, then "B"; one failure is returned as is, and none gives an empty string.
            if (failedDisplayValues.Length > 1)
                return string.Join(string.Format(" {0} {1}", OperatorTypeUtil.GetDisplayName(Group.OperatorType), Environment.NewLine), failedDisplayValues);
            else if (!failedDisplayValues.Any())
                return string.Empty;
            else
                return failedDisplayValues.First();
        }

        public List<object> GetValidationFailedObjects()
        {
            // Unlike the display text, this does not filter by ValidationSucceeded, so objects
            // from children that passed are included too.
            return ValidationsFailed.SelectMany(x => x.GetValidationFailedObjects()).ToList();
        }
    }
}
