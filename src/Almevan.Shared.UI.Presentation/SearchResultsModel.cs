using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the search results control: the entries found, in the order given or sorted by their first attributes.
    /// </summary>
    public class SearchResultsModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultsModel"/> class.
        /// </summary>
        /// <param name="searchResultEntries">The entries found.</param>
        /// <param name="keepExistingOrder">if set to <c>true</c> the entries keep their order; otherwise they are sorted.</param>
        public SearchResultsModel(List<SearchResultEntry> searchResultEntries, bool keepExistingOrder)
        {
            searchResultEntries = searchResultEntries ?? new List<SearchResultEntry>();
            SearchResultEntries = keepExistingOrder
                ? searchResultEntries
                : searchResultEntries.OrderBy(entry => entry.Attribute1).ThenBy(entry => entry.Attribute2).ToList();
        }

        #endregion

        #region Properties

        public List<SearchResultEntry> SearchResultEntries { get; private set; }

        #endregion
    }
}
