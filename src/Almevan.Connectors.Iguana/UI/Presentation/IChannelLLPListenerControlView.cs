using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract exposing only a settable ChannelLLPListenerModel.
    /// </summary>
    public interface IChannelLLPListenerControlView : IBaseView
    {
        ChannelLLPListenerModel Channel { get; set; }
    }
}
