/*
 * Tabs of the log data area, each with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum TabLogData
    {
        [Description("Data Filtering")]
        LogDataFilter,
        [Description("Data Order")]
        LogDataOrder,
        [Description("Data Distribution")]
        DataDistribution     
    }
}
