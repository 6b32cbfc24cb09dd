// Stand-in for System.Windows.Forms.DataVisualization.Charting.Series (the .NET Framework's chart control, which Mono
// does not implement): a series of data points of a chart, with how it is shown.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Drawing;

    /// <summary>
    /// A series of data points.
    /// </summary>
    public class Series : ChartNamedElement
    {
        public DataPointCollection Points { get; } = new DataPointCollection();

        public string ChartArea { get; set; }

        public SeriesChartType ChartType { get; set; }

        public string CustomProperties { get; set; }

        public Font Font { get; set; }

        public string Label { get; set; }

        public string Legend { get; set; }

        public ChartValueType XValueType { get; set; }

        public int YValuesPerPoint { get; set; }
    }
}
