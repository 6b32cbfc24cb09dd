using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// View contract for a channel editor that holds a ChannelModel, tracks the selected
    /// TabChannelSection and raises SelectedTabChanged. Each Show method displays a subcontrol and
    /// returns its presenter. Database, File and Channel have source and destination forms, and
    /// LLPListener has only a source form. Summary and filter have one method each.
    /// </summary>
    public interface IChannelControlView : IBaseView
    {
        ChannelModel Channel { get; set; }

        TabChannelSection SelectedTabChannelSection { get; set; }

        event EventHandler<EventArgs> SelectedTabChanged;

        ChannelSummaryControlPresenter ShowChannelSummaryControl();

        ChannelDatabaseControlPresenter ShowChannelDatabaseSourceControl();
        ChannelFileControlPresenter ShowChannelFileSourceControl();
        ChannelLLPListenerControlPresenter ShowChannelLLPListenerSourceControl();
        ChannelChannelControlPresenter ShowChannelChannelSourceControl();

        ChannelDatabaseControlPresenter ShowChannelDatabaseDestinationControl();
        ChannelFileControlPresenter ShowChannelFileDestinationControl();
        ChannelChannelControlPresenter ShowChannelChannelDestinationControl();

        ChannelFilterControlPresenter ShowChannelFilterControl();
    }
}
