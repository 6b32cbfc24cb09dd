using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract holding a ChannelChannelModel and raising click events. Add and single delete
    /// pass ObjectEventArgs, while DeleteChannels_Clicked passes plain EventArgs.
    /// </summary>
    public interface IChannelChannelControlView : IBaseView
    {
        ChannelChannelModel Channel { get; set; }

        event EventHandler<ObjectEventArgs> AddChannel_Clicked;
        event EventHandler<ObjectEventArgs> DeleteChannel_Clicked;
        event EventHandler<EventArgs> DeleteChannels_Clicked;
    }
}
