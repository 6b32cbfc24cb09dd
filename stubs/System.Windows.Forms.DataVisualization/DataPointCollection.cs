// Stand-in for System.Windows.Forms.DataVisualization.Charting.DataPointCollection (the .NET Framework's chart control,
// which Mono does not implement): the points of a series.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// The data points of a series.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        /// <summary>
        /// Adds a point of that X value (its axis label) and those Y values.
        /// </summary>
        /// <returns>The position of the point added.</returns>
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(new DataPoint { AxisLabel = Convert.ToString(xValue), YValues = yValue.Select(Convert.ToDouble).ToArray() });
            return Count - 1;
        }
    }
}
