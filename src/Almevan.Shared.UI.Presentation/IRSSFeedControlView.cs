/*
 * Feed view. The presenter sets the model and title, adds items one by one, and handles item and
 * refresh clicks.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IRSSFeedControlView : IBaseView
    {
        event EventHandler<RSSFeedItemEventArgs> Item_Clicked;
        event EventHandler<EventArgs> Refresh_Clicked;

        RSSFeedModel RSSFeed { get; set; }
        string Title { get; set; }

        void AddItem(string title, string url, string description);
    }
}
