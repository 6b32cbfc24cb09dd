using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract exposing only a settable ChannelFileModel.
    /// </summary>
    public interface IChannelFileControlView : IBaseView
    {
        ChannelFileModel Channel { get; set; }
    }
}
