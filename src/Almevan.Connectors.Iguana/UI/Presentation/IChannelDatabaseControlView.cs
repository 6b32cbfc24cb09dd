using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract exposing only a settable ChannelDatabaseModel.
    /// </summary>
    public interface IChannelDatabaseControlView : IBaseView
    {
        ChannelDatabaseModel Channel { get; set; }
    }
}
