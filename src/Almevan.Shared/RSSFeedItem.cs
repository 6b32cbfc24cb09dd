/*
 * One feed entry, whose DescriptionText gives the description with markup tags removed.
 */
using System;
using System.Text.RegularExpressions;

namespace Almevan.Shared
{
	public class RSSFeedItem
	{
		#region Constructor

		public RSSFeedItem()
		{
		}
		#endregion

		public string Title { get; set; }

		public string Link { get; set; }

		public DateTime PublishedDate { get; set; }

		public string Description { get; set; }

		public string Categorie { get; set; }

		public string DescriptionText
		{
			get
			{
				// A null Description is replaced by an empty string, so reading this property also
				// changes Description itself.
				Description = Description == null ? string.Empty : Description;

				var regex = new Regex("<[^>]*>");
				// Removes everything from a "<" to the next ">", so "<b>Hi</b> " becomes "Hi".
				return regex.Replace(Description, string.Empty).Trim();
			}
		}
	}
}
