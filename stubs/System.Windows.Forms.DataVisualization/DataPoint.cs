// Stand-in for System.Windows.Forms.DataVisualization.Charting.DataPoint (the .NET Framework's chart control, which
// Mono does not implement): a point of a series, its label, values, font, border and custom properties.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// A data point of a series.
    /// </summary>
    public class DataPoint
    {
        #region Fields

        private readonly Dictionary<string, string> _customProperties = new Dictionary<string, string>();

        #endregion

        #region Properties

        public string AxisLabel { get; set; }

        public double[] YValues { get; set; }

        public Font Font { get; set; }

        public int BorderWidth { get; set; }

        /// <summary>
        /// Gets or sets the custom property of that name (as "Exploded").
        /// </summary>
        public string this[string name]
        {
            get { return _customProperties.TryGetValue(name, out string value) ? value : null; }
            set { _customProperties[name] = value; }
        }

        #endregion
    }
}
