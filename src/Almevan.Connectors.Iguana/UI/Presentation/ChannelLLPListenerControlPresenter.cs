namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelLLPListenerControlView: shows the LLP listener source of a channel.
    /// </summary>
    public class ChannelLLPListenerControlPresenter : ModelControlPresenter<IChannelLLPListenerControlView, ChannelLLPListenerModel>
    {
        #region View

        protected override void ShowData(IChannelLLPListenerControlView view, ChannelLLPListenerModel data)
        {
            view.Channel = data;
        }

        #endregion
    }
}
