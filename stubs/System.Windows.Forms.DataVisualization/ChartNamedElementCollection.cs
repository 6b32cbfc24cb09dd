// Stand-in for System.Windows.Forms.DataVisualization.Charting.ChartNamedElementCollection (the .NET Framework's chart
// control, which Mono does not implement): the areas, legends, series or titles of a chart, by position or by name.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Elements of a chart, by position or by name.
    /// </summary>
    /// <typeparam name="T">The kind of element.</typeparam>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        /// <summary>
        /// Gets the element of that name.
        /// </summary>
        public T this[string name]
        {
            get { return this.First(element => element.Name == name); }
        }
    }
}
