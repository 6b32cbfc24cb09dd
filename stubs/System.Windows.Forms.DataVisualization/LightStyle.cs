// Stand-in for System.Windows.Forms.DataVisualization.Charting.LightStyle (the .NET Framework's chart control, which
// Mono does not implement): the lighting of a 3D chart area.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum LightStyle
    {
        Realistic
    }
}
