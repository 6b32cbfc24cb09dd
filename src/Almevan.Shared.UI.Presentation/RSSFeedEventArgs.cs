/*
 * Event data wrapping an RSSFeed, which is given at construction or set later; the parameterless
 * constructor leaves it null.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class RSSFeedEventArgs : EventArgs
    {
        public RSSFeedEventArgs()
        {
        }

        public RSSFeedEventArgs(RSSFeed rssFeed)
        {
            RSSFeed = rssFeed;
        }


        public RSSFeed RSSFeed { get; set; }
    }
}
