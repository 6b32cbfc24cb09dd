using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Handles the business parts of an IChannelChannelControlView: the channels a "From Channel" source reads from or a
    /// "To Channel" destination writes to.
    /// </summary>
    public class ChannelChannelControlPresenter : PresenterBase
    {
        #region Members

        private IChannelChannelControlView _view = null;

        #endregion

        #region View

        /// <summary>
        /// Registers a view for this presenter.
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IChannelChannelControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _view.AddChannel_Clicked += View_AddChannel_Clicked;
                _view.DeleteChannel_Clicked += View_DeleteChannel_Clicked;
                _view.DeleteChannels_Clicked += View_DeleteChannels_Clicked;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of this presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.AddChannel_Clicked -= View_AddChannel_Clicked;
                _view.DeleteChannel_Clicked -= View_DeleteChannel_Clicked;
                _view.DeleteChannels_Clicked -= View_DeleteChannels_Clicked;
            }
        }

        /// <summary>
        /// Shows the channel source or destination in the view.
        /// </summary>
        public void DisplayData(ChannelChannelModel data)
        {
            try
            {
                _view.Channel = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Events handlers

        /// <summary>
        /// Adds the chosen channel to the list.
        /// </summary>
        private void View_AddChannel_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                Channel channel = e != null ? e.Object as Channel : null;
                if (channel != null && _view.Channel != null && !_view.Channel.ChannelEntries.Any(entry => entry.Id == channel.Id))
                {
                    ChannelEntry channelEntry = new ChannelEntry { Id = channel.Id, Name = channel.Name };
                    _view.Channel.ChannelEntries.Add(channelEntry);
                    GetChannels().Add(channelEntry);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Removes the chosen channel from the list.
        /// </summary>
        private void View_DeleteChannel_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                ChannelEntry channelEntry = e != null ? e.Object as ChannelEntry : null;
                if (channelEntry != null && _view.Channel != null)
                {
                    _view.Channel.ChannelEntries.Remove(channelEntry);
                    GetChannels().RemoveAll(entry => entry.Id == channelEntry.Id);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Removes all channels from the list.
        /// </summary>
        private void View_DeleteChannels_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.Channel != null)
                {
                    _view.Channel.ChannelEntries.Clear();
                    GetChannels().Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the channel list of the channel source or destination shown.
        /// </summary>
        private List<ChannelEntry> GetChannels()
        {
            object channel = _view.Channel.GetObjectFromModel();
            ChannelSource source = channel as ChannelSource;
            if (source != null)
            {
                return source.FromChannel.Channels;
            }

            return ((ChannelDestination)channel).ToChannel.Channels;
        }

        #endregion
    }
}
