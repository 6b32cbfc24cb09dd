namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelSummaryControlView: shows the name, description and types of a channel.
    /// </summary>
    public class ChannelSummaryControlPresenter : ModelControlPresenter<IChannelSummaryControlView, ChannelModel>
    {
        #region View

        protected override void ShowData(IChannelSummaryControlView view, ChannelModel data)
        {
            view.Channel = data;
        }

        #endregion
    }
}
