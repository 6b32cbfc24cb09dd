/*
 * Base for search hits: two display attributes, an identifier, an icon source and a list of extra
 * attribute rows that is created on first read.
 */
using System.Collections.Generic;

namespace Almevan.Shared
{
	public abstract class SearchResultEntry
	{
		public SearchResultEntry()
		{
		}

		public string Attribute1 { get; set; }
		public string Attribute2 { get; set; }
		public string UniqueId { get; set; }
		public ISearchResultIconProvider SearchResultIconProvider { get; set; }

		#region Properties
		private List<SearchResultAttributeEntry> _attributes;

		/// <summary>
		/// There is no setter, so subclasses add rows to this list rather than replacing it.
		/// </summary>
		public List<SearchResultAttributeEntry> Attributes
		{
			get
			{
				if(_attributes == null)
				{
					_attributes = new List<SearchResultAttributeEntry>();
				}

				return _attributes;
			}
		}
		#endregion
	}
}
