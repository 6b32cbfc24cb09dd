// Stand-in for System.Windows.Forms.DataVisualization.Charting.Legend (the .NET Framework's chart control, which Mono
// does not implement): a legend of a chart, where it is docked and its title's font.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Drawing;

    /// <summary>
    /// A legend of a chart.
    /// </summary>
    public class Legend : ChartNamedElement
    {
        public Docking Docking { get; set; }

        public Font TitleFont { get; set; }
    }
}
