/*
 * Supplies icons for table search results through one shared instance exposed by Instance.
 * GetIconForSearchResultEntry passes the entry's table type to GetIconFromDocumentPackageType when
 * the entry is a SearchTableResultEntry. It returns null for a null entry or any other entry type.
 */
using System;
using System.Drawing;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Table;

namespace Almevan.Shared.UI
{
    public class SearchTableResultIconProvider : ISearchResultIconProvider
    {
        private static SearchTableResultIconProvider _instance = new SearchTableResultIconProvider();

        private SearchTableResultIconProvider()
        {
        }

        public static SearchTableResultIconProvider Instance
        {
            get
            {
                return _instance;
            }
        }

        public Image GetIconForSearchResultEntry(SearchResultEntry searchResultEntry)
        {
            Image icon = null;

            SearchTableResultEntry docResultEntry = searchResultEntry as SearchTableResultEntry;

            if (docResultEntry != null)
            {
                icon = GetIconFromDocumentPackageType(docResultEntry.Type);
            }

            return icon;
        }

        /// <summary>
        /// Returns ResourceBranding.SearchDataTables_Default for every table type passed in, so all
        /// table results share one icon.
        /// </summary>
        public static Image GetIconFromDocumentPackageType(TableType tableType)
        {
            Image icon = null;

            icon = ResourceBranding.SearchDataTables_Default;

            return icon;
        }
    }
}
