// Stand-in for System.Windows.Forms.DataVisualization.Charting.TitleCollection (the .NET Framework's chart control,
// which Mono does not implement): the titles of a chart.
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// The titles of a chart.
    /// </summary>
    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        /// <summary>
        /// Adds a title of that name.
        /// </summary>
        /// <returns>The title added.</returns>
        public Title Add(string name)
        {
            var title = new Title { Name = name };
            Add(title);
            return title;
        }
    }
}
