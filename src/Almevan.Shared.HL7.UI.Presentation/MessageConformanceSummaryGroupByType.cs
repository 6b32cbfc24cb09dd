/*
 * Groups conformance summaries four ways, numbered 0 to 3; Description gives two display labels,
 * and each GroupBy name aliases one value.
 */
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum MessageConformanceSummaryGroupByType
    {
        None,
        [Description("Trigger Event")]
        TriggerEvent,
        [Description("Message Code")]
        MessageCode,
        Segment,
        GroupByErrorType = None,
        GroupByMessage = TriggerEvent,
        GroupByMessageCode = MessageCode,
        GroupBySegment = Segment
    }
}
