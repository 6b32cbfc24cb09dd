// Stand-in for System.Windows.Forms.DataVisualization.Charting.ChartNamedElement (the .NET Framework's chart control,
// which Mono does not implement): the name an element of a chart is found by.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// An element of a chart found by its name.
    /// </summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; }
    }
}
