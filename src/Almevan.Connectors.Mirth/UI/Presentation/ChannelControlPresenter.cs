/*
 * Drives a channel editor that splits one channel over four tabs (summary, source, destinations,
 * scripts) and builds each tab's presenter only when that tab is first shown. RegisterView hooks
 * the view's tab-change event. DisplayData hands over a new channel and drops every cached tab
 * presenter. Each tab switch then goes through InitializeView to the matching Show method, which
 * asks the view for the tab control, feeds it the view's channel once and selects the tab.
 * EmphasizeProperty uses the same Show methods to jump to the tab that holds a given connector
 * property. RegisterView must come first, since the other public methods read the view it stores.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// This class handles the business parts of an IChannelControlView.
    /// </summary>
    public class ChannelControlPresenter : PresenterBase
    {
        /// <summary>
        /// Set only after the base class accepts the registration; DisplayData, EmphasizeProperty
        /// and the tab methods all reach the channel through it.
        /// </summary>
        private IChannelControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Tab presenters are cached per channel: null means the tab has not been built for the
        /// current channel, and DisplayData resets all four to null.
        /// </summary>
        private ChannelSummaryControlPresenter _channelSummaryPresenter;
        private ChannelSourceControlPresenter _channelSourcePresenter;
        private ChannelDestinationsControlPresenter _channelDestinationsPresenter;
        private ChannelScriptControlPresenter _channelScriptPresenter;

        /// <summary>
        /// Registers a view for this presenter
        /// </summary>
        /// <param name="view">The view to be registered with this presenter.</param>
        /// <param name="resourceManager">The resource manager used by the view.</param>
        public void RegisterView(IChannelControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view is stored and subscribed only when the base registration succeeded, so
                // a rejected view is neither kept nor listened to.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.SelectedTabChanged += View_SelectedTabChanged;
                }
            }
            catch (Exception ex)
            {
                // Errors go to ManageException instead of propagating to the caller.
                ManageException(ErrorType.Error, ex);
            }
        }
        
        /// <summary>
        /// Unregisters the view from this presenter.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // Nothing is unsubscribed when no view was ever registered; any failure here is
                // swallowed, and _view keeps its reference.
                if (_view != null)
                {
                    _view.SelectedTabChanged -= View_SelectedTabChanged;
                }
            }
            catch { }
        }

        /// <summary>
        /// Switches the view to a new channel. Clearing the cached tab presenters before
        /// InitializeView forces the current tab, and later any other tab, to be rebuilt and fed
        /// the new channel rather than keep showing the old one.
        /// </summary>
        public void DisplayData(ChannelModel channel)
        {
            try
            {
                _view.Channel = channel;
                _channelSummaryPresenter = null;
                _channelSourcePresenter = null;
                _channelDestinationsPresenter = null;
                _channelScriptPresenter = null;

                InitializeView();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Only the first pair chooses a tab. The source tab is chosen when the pair's connector is
        /// the channel's source connector and that connector lists the property. Otherwise the
        /// destinations tab opens on the first destination connector that passes both tests, and if
        /// none does, the tab stays as it is. The whole list, even null or empty, is then stored on
        /// the channel.
        /// </summary>
        public void EmphasizeProperty(List<KeyValuePair<Connector, ConnectorPropertyType>> properties)
        {
            if (properties != null && properties.Count > 0)
            {
                KeyValuePair<Connector, ConnectorPropertyType> pair = properties[0];
                
                if (pair.Key == _view.Channel.SourceConnector.GetObjectFromModel() 
                    && _view.Channel.SourceConnector.Properties.Contains(pair.Value))
                {
                    ShowTabChannelSource();
                }
                else
                {
                    foreach (ConnectorBaseModel destConnector in _view.Channel.DestinationConnectors)
                    {
                        if (pair.Key == destConnector.GetObjectFromModel() 
                            && destConnector.Properties.Contains(pair.Value))
                        {
                            // Must run before SetSelectedConnector, because it creates
                            // _channelDestinationsPresenter when that tab has not been built yet
                            // for this channel.
                            ShowTabChannelDestinations();
                            _channelDestinationsPresenter.SetSelectedConnector(destConnector);
                            break;
                        }
                    }
                }
            }
            _view.Channel.EmphasizeProperties = properties;
        }

        private void View_SelectedTabChanged(Object sender, EventArgs e)
        {
            try
            {
                InitializeView();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void InitializeView()
        {
            // Summary and any value not listed fall through to the summary tab.
            switch (_view.SelectedTabChannelSection)
            {
                case TabChannelSection.Source:
                    ShowTabChannelSource();
                    break;
                case TabChannelSection.Destinations:
                    ShowTabChannelDestinations();
                    break;
                case TabChannelSection.Scripts:
                    ShowTabChannelScripts();
                    break;
                case TabChannelSection.Summary:
                default:
                    ShowTabChannelSummary();
                    break;
            }
        }

        private void ShowTabChannelSummary()
        {
            // The tab control is requested and fed data only once per channel; later visits just
            // reselect the tab.
            if (_channelSummaryPresenter == null)
            {
                _channelSummaryPresenter = _view.ShowChannelSummaryControl();
                _channelSummaryPresenter.DisplayData(_view.Channel);
            }
            _view.SelectedTabChannelSection = TabChannelSection.Summary;
        }

        private void ShowTabChannelSource()
        {
            if (_channelSourcePresenter == null)
            {
                _channelSourcePresenter = _view.ShowChannelSourceControl();
                _channelSourcePresenter.DisplayData(_view.Channel);
            }
            _view.SelectedTabChannelSection = TabChannelSection.Source;
        }

        private void ShowTabChannelDestinations()
        {
            if (_channelDestinationsPresenter == null)
            {
                _channelDestinationsPresenter = _view.ShowChannelDestinationControl();
                _channelDestinationsPresenter.DisplayData(_view.Channel);
            }
            _view.SelectedTabChannelSection = TabChannelSection.Destinations;
        }

        private void ShowTabChannelScripts()
        {
            if (_channelScriptPresenter == null)
            {
                _channelScriptPresenter = _view.ShowChannelScriptControl();
                _channelScriptPresenter.DisplayData(_view.Channel);
            }
            _view.SelectedTabChannelSection = TabChannelSection.Scripts;
        }
    }
}
