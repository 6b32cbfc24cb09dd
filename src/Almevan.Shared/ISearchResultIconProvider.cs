/*
 * Supplies a System.Drawing image for a given search result entry.
 */
using System.Drawing;

namespace Almevan.Shared
{
    public interface ISearchResultIconProvider
    {
        Image GetIconForSearchResultEntry(SearchResultEntry searchResultEntry);
    }
}
