/*
 * View contract for the file writer connector, plus polling and file sort enums whose zero
 * defaults are Interval and Date.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IConnectorFileWriterControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        ConnectorFileWriterModel Connector { get; set; }
    }

    public enum PollingType
    {
        Interval,
        Time
    }

    public enum SortFileType
    {
        Date,
        Name,
        Size
    }
}
