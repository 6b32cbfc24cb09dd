/*
 * Defines the contract for a tabbed channel editor view: it holds the edited channel, raises
 * SelectedTabChanged when the tab switches, and returns one presenter per tab.
 */
using System;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public interface IChannelControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        event EventHandler<EventArgs> SelectedTabChanged;

        ChannelModel Channel { get; set; }
        TabChannelSection SelectedTabChannelSection { get; set; }

        ChannelSummaryControlPresenter ShowChannelSummaryControl();
        ChannelSourceControlPresenter ShowChannelSourceControl();
        ChannelDestinationsControlPresenter ShowChannelDestinationControl();
        ChannelScriptControlPresenter ShowChannelScriptControl();
    }

    /// <summary>
    /// Summary is the zero value, so an unassigned tab section defaults to it.
    /// </summary>
    public enum TabChannelSection
    {
        Summary,
        Source,
        Destinations,
        Scripts
    }

    public enum ChannelStateType
    {        
        Started,       
        Stopped       
    }
}
