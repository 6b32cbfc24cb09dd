/*
 * Defines what the search-and-filter presenter needs from its window. Menu events cover new, open,
 * save, find, replace and options. In the "needed" events the presenter fills the recent-file
 * lists, and the "clicked" events carry the recent path the user picked. The two Show methods
 * create child controls and return their presenters.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Xml.UI.Presentation;

namespace Almevan.PinpointXml.Shared.Presentation
{
    /// <summary>
    /// View of the XML search and filter program: its menu and the message filter it hosts.
    /// </summary>
    public interface ISearchAndFilterControlView : IBaseView
    {
        event EventHandler<RecentFilesNeededEventArgs> RecentMessages_Needed;
        event EventHandler<RecentFilesNeededEventArgs> RecentSearchAndFilterSettings_Needed;
        /// <summary>
        /// The presenter reads the event object as the file path string; any other object type is
        /// ignored.
        /// </summary>
        event EventHandler<ObjectEventArgs> RecentMessage_Clicked;
        event EventHandler<ObjectEventArgs> RecentSearchAndFilterSettings_Clicked;
        event EventHandler<EventArgs> New_Clicked;
        event EventHandler<EventArgs> OpenMessage_Clicked;
        event EventHandler<EventArgs> OpenSearchAndFilterSettings_Clicked;
        event EventHandler<EventArgs> SaveMessage_Clicked;
        event EventHandler<EventArgs> SaveSearchAndFilterSettings_Clicked;
        event EventHandler<EventArgs> OpenFind_Clicked;
        event EventHandler<EventArgs> OpenReplace_Clicked;
        event EventHandler<EventArgs> OpenOptions_Clicked;

        MessageFilterControlPresenter ShowMessageFilter();
        OptionPresenter ShowOption();
    }
}
