// Stand-in for System.Windows.Forms.DataVisualization.Charting.Title (the .NET Framework's chart control, which Mono
// does not implement): a title of a chart, its text and font.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Drawing;

    /// <summary>
    /// A title of a chart.
    /// </summary>
    public class Title : ChartNamedElement
    {
        public string Text { get; set; }

        public Font Font { get; set; } = Control.DefaultFont;
    }
}
