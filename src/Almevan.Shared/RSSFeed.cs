/*
 * Plain holder for a feed's title, description, link and list of items.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
	public class RSSFeed
	{
		#region Constructor

		public RSSFeed()
		{
		}
		#endregion

		#region Properties
		private List<RSSFeedItem> _items;

		public string Title { get; set; }

		public string Description { get; set; }

		public string Link { get; set; }

		public List<RSSFeedItem> Items
		{
			get
			{
				if (_items == null)
				{
					_items = [];
				}
				return _items;
			}
			// Setting null is allowed, because the next read of Items creates a fresh empty list,
			// so Items never returns null.
			set { _items = value; }
		}
		#endregion
	}
}
