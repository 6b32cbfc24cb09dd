/*
 * Event data holding a single Url string that can be set after construction; it is null when built
 * with the parameterless constructor.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class RSSFeedItemEventArgs : System.EventArgs
    {
        public RSSFeedItemEventArgs()
        {
        }

        public RSSFeedItemEventArgs(string url)
        {
            Url = url;
        }


        public string Url { get; set; }
    }
}
