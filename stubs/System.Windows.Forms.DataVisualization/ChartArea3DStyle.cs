// Stand-in for System.Windows.Forms.DataVisualization.Charting.ChartArea3DStyle (the .NET Framework's chart control,
// which Mono does not implement): how a chart area is shown in 3D.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// The 3D style of a chart area.
    /// </summary>
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }

        public int Inclination { get; set; }

        public bool IsRightAngleAxes { get; set; }

        public LightStyle LightStyle { get; set; }
    }
}
