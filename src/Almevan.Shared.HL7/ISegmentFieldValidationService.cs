/*
 * Contract that validates one Message against a list of DataFilter entries and returns the result.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
    public interface ISegmentFieldValidationService
    {
        SegmentFieldValidationResult ValidateMessage(Message.Message message, List<DataFilter> dataFilters);
    }
}
