/*
 * Loads an RSS document from a URL, reads the channel's title, description and link, then turns
 * each item element into an RSSFeedItem with the same text fields plus a publication date. Any
 * missing element becomes an empty string rather than null.
 */
using System;
using System.Xml;

namespace Almevan.Shared.Util
{
    public class RSSFeedUtil
    {
        public static RSSFeed GetRSSFeed(string url)
        {
            var rssFeed = new RSSFeed();
            var xmlDoc = new XmlDocument();

            // Load fetches and parses the document synchronously; an unreachable URL or malformed
            // XML throws here, and nothing in this method catches it.
            xmlDoc.Load(url);

            // These paths start at the document root, so they match only a root element named rss
            // with no namespace; otherwise the feed fields stay empty and no items are added.
            var xmlItems = xmlDoc.SelectNodes("rss/channel/item");
            var xmlTitle = xmlDoc.SelectSingleNode("rss/channel/title");
            var xmlDescription = xmlDoc.SelectSingleNode("rss/channel/description");
            var xmlLink = xmlDoc.SelectSingleNode("rss/channel/link");

            rssFeed.Title = xmlTitle != null ? xmlTitle.InnerText : string.Empty;
            rssFeed.Description = xmlDescription != null ? xmlDescription.InnerText : string.Empty;
            rssFeed.Link = xmlLink != null ? xmlLink.InnerText : string.Empty;

            // Items are appended in the order they appear in the document.
            foreach (XmlNode xmlItem in xmlItems)
            {
                var xmlItemTitle = xmlItem.SelectSingleNode("title");
                var xmlItemDescription = xmlItem.SelectSingleNode("description");
                var xmlItemLink = xmlItem.SelectSingleNode("link");
                var xmlItemDate = xmlItem.SelectSingleNode("pubDate");
                var rssFeedItem = new RSSFeedItem();
                
                rssFeedItem.Title = xmlItemTitle != null ? xmlItemTitle.InnerText : string.Empty;
                rssFeedItem.Description = xmlItemDescription != null ? xmlItemDescription.InnerText : string.Empty;
                rssFeedItem.Link = xmlItemLink != null ? xmlItemLink.InnerText : string.Empty;
                DateTime publishedDate;
                // When pubDate is absent or DateUtil.TryParse rejects it, PublishedDate keeps
                // whatever value the new RSSFeedItem started with.
                if (xmlItemDate != null && DateUtil.TryParse(xmlItemDate.InnerText, out publishedDate))
                {
                    rssFeedItem.PublishedDate = publishedDate;
                }

                rssFeed.Items.Add(rssFeedItem);
            }

            return rssFeed;
        }
    }

}
