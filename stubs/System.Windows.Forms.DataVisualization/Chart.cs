// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (the .NET Framework's chart control, which Mono
// does not implement and no package registry serves for net48): a plain control holding its chart areas, legends,
// series and titles; it draws nothing.
namespace System.Windows.Forms.DataVisualization.Charting
{
    using System.ComponentModel;

    /// <summary>
    /// A chart: its areas, legends, series of points and titles.
    /// </summary>
    public class Chart : Control, ISupportInitialize
    {
        #region Properties

        public ChartNamedElementCollection<ChartArea> ChartAreas { get; } = new ChartNamedElementCollection<ChartArea>();

        public ChartNamedElementCollection<Legend> Legends { get; } = new ChartNamedElementCollection<Legend>();

        public ChartNamedElementCollection<Series> Series { get; } = new ChartNamedElementCollection<Series>();

        public TitleCollection Titles { get; } = new TitleCollection();

        #endregion

        #region Methods

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #endregion
    }
}
