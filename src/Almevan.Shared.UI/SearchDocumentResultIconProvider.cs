/*
 * Maps search results to icons through one shared instance exposed by Instance.
 * GetIconForSearchResultEntry asks DocumentPackageTypeUtil.GetIcon32 for an icon based on the
 * entry's package type and shortcut flag. This happens only for a SearchDocumentResultEntry.
 */
using System.Drawing;

namespace Almevan.Shared.UI
{
    public class SearchDocumentResultIconProvider : ISearchResultIconProvider
    {
        private static SearchDocumentResultIconProvider _instance = new SearchDocumentResultIconProvider();

        private SearchDocumentResultIconProvider()
        {
        }

        public static SearchDocumentResultIconProvider Instance
        {
            get
            {
                return _instance;
            }
        }

        public Image GetIconForSearchResultEntry(SearchResultEntry searchResultEntry)
        {
            Image icon = null;

            SearchDocumentResultEntry docResultEntry = searchResultEntry as SearchDocumentResultEntry;

            // A null entry, or an entry of any other type, yields a null icon.
            if (docResultEntry != null)
            {
                icon = DocumentPackageTypeUtil.GetIcon32(docResultEntry.DocumentPackageType, docResultEntry.IsShortcut);
            }

            return icon;
        }
    }
}
