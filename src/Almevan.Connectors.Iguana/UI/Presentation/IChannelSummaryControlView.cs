using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract exposing only a settable ChannelModel.
    /// </summary>
    public interface IChannelSummaryControlView : IBaseView
    {
        ChannelModel Channel { get; set; }
    }
}
