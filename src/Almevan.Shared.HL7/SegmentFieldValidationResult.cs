/*
 * Gathers the top-level results of validating a segment's fields and reports on the failed ones
 * only. Both methods drop results whose ValidationSucceeded is true before asking them for failed
 * objects or display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class SegmentFieldValidationResult
    {
        public SegmentFieldValidationResult(bool validationSucceeded, List<ISegmentFieldValidationResult> validationResults)
        {
            ValidationSucceeded = validationSucceeded;
            ValidationResults = validationResults;
        }

        public bool ValidationSucceeded { get; set; }
        public List<ISegmentFieldValidationResult> ValidationResults { get; set; }

        public List<object> GetValidationFailedObjects()
        {
            return ValidationResults.Where(x => !x.ValidationSucceeded).SelectMany(x => x.GetValidationFailedObjects()).ToList();
        }

        public string GetDisplayValue(bool distinctValuesOnly)
        {
            var failedDisplayValues = ValidationResults.Where(x => !x.ValidationSucceeded).Select(x => x.GetDisplayValue());
            // Distinct compares whole display strings, so two failures that format identically
            // collapse into one line.
            if (distinctValuesOnly)
                failedDisplayValues = failedDisplayValues.Distinct();

            // Each failure goes on its own line, and an empty or all-passing result list yields an
            // empty string.
            return string.Join(Environment.NewLine, failedDisplayValues.ToArray());
        }
    }
}
