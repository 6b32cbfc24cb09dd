/*
 * Two key/value pairs that describe one attribute row of a search result.
 */
namespace Almevan.Shared
{
	public class SearchResultAttributeEntry
	{
		#region Properties
		public string Attribute1Key { get; set; }
		public string Attribute1Value { get; set; }
		public string Attribute2Key { get; set; }
		public string Attribute2Value { get; set; }
		#endregion
	}
}
