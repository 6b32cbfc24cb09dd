/*
 * Lists three distribution views, with Chart and Table as aliases of 0 and 1.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum LogDataDistributionType
    {
        DataDistributionChart = 0,
        DataDistributionTable = 1,
        Report = 2,
        Chart = DataDistributionChart,
        Table = DataDistributionTable
    }
}
