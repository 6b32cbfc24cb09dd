// Stand-in for System.Windows.Forms.DataVisualization.Charting.ChartValueType (the .NET Framework's chart control,
// which Mono does not implement): the type of the values of a series.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartValueType
    {
        String
    }
}
