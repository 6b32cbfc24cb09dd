// Stand-in for System.Windows.Forms.DataVisualization.Charting.Docking (the .NET Framework's chart control, which Mono
// does not implement): the side of a chart a legend is docked to.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum Docking
    {
        Right,
        Bottom
    }
}
