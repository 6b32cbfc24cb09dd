/*
 * View contract for the channel summary tab, carrying only the channel.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IChannelSummaryControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        ChannelModel Channel { get; set; }
    }
}
