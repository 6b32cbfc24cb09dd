/*
 * Outcome of one validation: a settable success flag and instance id, a display string and the
 * objects that failed.
 */
using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    public interface ISegmentFieldValidationResult
    {
        string GetDisplayValue();
        List<object> GetValidationFailedObjects();
        int InstanceId { get; set; }
        bool ValidationSucceeded { get; set; }
    }
}
