namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelDatabaseControlView: shows the database source or destination of a channel.
    /// </summary>
    public class ChannelDatabaseControlPresenter : ModelControlPresenter<IChannelDatabaseControlView, ChannelDatabaseModel>
    {
        #region View

        protected override void ShowData(IChannelDatabaseControlView view, ChannelDatabaseModel data)
        {
            view.Channel = data;
        }

        #endregion
    }
}
