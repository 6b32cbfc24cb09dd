namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelFileControlView: shows the file source or destination of a channel.
    /// </summary>
    public class ChannelFileControlPresenter : ModelControlPresenter<IChannelFileControlView, ChannelFileModel>
    {
        #region View

        protected override void ShowData(IChannelFileControlView view, ChannelFileModel data)
        {
            view.Channel = data;
        }

        #endregion
    }
}
