namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the RSS feed control: its title and the address of the feed.
    /// </summary>
    public class RSSFeedModel
    {
        #region Properties

        public string Title { get; set; }

        public string RSSFeedUrl { get; set; }

        #endregion
    }
}
