// Stand-in for System.Windows.Forms.DataVisualization.Charting.SeriesChartType (the .NET Framework's chart control,
// which Mono does not implement): the kind of chart a series is shown as.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Pie
    }
}
