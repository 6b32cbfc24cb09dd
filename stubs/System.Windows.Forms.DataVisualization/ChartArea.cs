// Stand-in for System.Windows.Forms.DataVisualization.Charting.ChartArea (the .NET Framework's chart control, which
// Mono does not implement): an area of a chart and its 3D style.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// An area of a chart.
    /// </summary>
    public class ChartArea : ChartNamedElement
    {
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();
    }
}
