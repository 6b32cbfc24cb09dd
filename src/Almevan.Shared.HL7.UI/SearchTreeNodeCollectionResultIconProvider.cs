using System.Drawing;

using Almevan.Shared.HL7.UI.Resources;
using ResourceBranding = Almevan.Shared.UI.Resources.ResourceBranding;

namespace Almevan.Shared.HL7.UI
{
    /// <summary>
    /// Resource that provides access to the icons used for the <see cref="SearchResultEntry"/> objects representing a <see cref="SearchTreeNodeCollectionEntry"/>.
    /// </summary>
    public class SearchTreeNodeCollectionResultIconProvider : ISearchResultIconProvider
    {
        private static SearchTreeNodeCollectionResultIconProvider _instance = new SearchTreeNodeCollectionResultIconProvider();

        /// <summary>
        /// Retrieves the <see cref="SearchTreeNodeCollectionResultIconProvider"/> instance.
        /// </summary>
        public static SearchTreeNodeCollectionResultIconProvider Instance
        {
            get { return _instance; }
        }

        private SearchTreeNodeCollectionResultIconProvider()
        {
        }

        /// <summary>
        /// Implementation of the <see cref="ISearchResultIconProvider"/>.
        /// This method is used to retrieve an <see cref="Image"/> that is representative of the <see cref="SearchResultEntry"/> type.
        /// </summary>
        /// <param name="searchResultEntry">Search result that would be associated with the returned image.</param>
        /// <returns>An image representative of the search result type, <see langword="null"/> if there isn't one for the provided entry type.</returns>
        public Image GetIconForSearchResultEntry(SearchResultEntry searchResultEntry)
        {
            Image image = null;

            SearchTreeNodeCollectionEntry hl7NodeCollectionResultEntry = searchResultEntry as SearchTreeNodeCollectionEntry;
            if (hl7NodeCollectionResultEntry != null)
            {
                image = GetIconFromDocumentPackageType(hl7NodeCollectionResultEntry.HL7Type);
            }

            return image;
        }

        /// <summary>
        /// Retrieves the associated icon based on the provided <see cref="HL7Type"/>.
        /// </summary>
        /// <param name="hl7Type">Element type used to determine which icon to retrieve.</param>
        /// <returns>Image that corresponds to the specified <see cref="HL7Type"/>, <see langword="null"/> if there isn't one.</returns>
        public static Image GetIconFromDocumentPackageType(HL7Type hl7Type)
        {
            Image image = null;

            switch (hl7Type)
            {
                case HL7Type.Component:
                    {
                        image = ResourceBranding.HL7Type_Component;
                        break;
                    }
                case HL7Type.Field:
                    {
                        image = ResourceBranding.HL7Type_Field;
                        break;
                    }
                case HL7Type.Segment:
                    {
                        image = ResourceBranding.HL7Type_Segment;
                        break;
                    }
                case HL7Type.SubComponent:
                    {
                        image = ResourceBranding.HL7Type_SubComponent;
                        break;
                    }
            }

            return image;
        }
    }
}
