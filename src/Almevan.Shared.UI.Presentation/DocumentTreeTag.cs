/*
 * Concrete tree tag for a library document and its package; it inherits every read-through
 * property from LibraryEntryTreeTag and only restates Name.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class DocumentTreeTag : LibraryEntryTreeTag
    {
        #region Constructor

        public DocumentTreeTag()
        {

        }

        public DocumentTreeTag(LibraryDocument libraryDocument, DocumentPackage documentPackage)
        {
            LibraryDocument = libraryDocument;
            DocumentPackage = documentPackage;
        }

        #endregion

        #region Properties

        public override string Name
        {
            get { return base.Name; }
            set
            {
                // Apostrophes are removed and null becomes an empty string before storing, so
                // "a'b" is saved as "ab"; with no LibraryDocument the value is dropped and the
                // getter keeps returning empty.
                value = value != null ? value.Replace("'", string.Empty) : string.Empty;
                if (LibraryDocument != null)
                {
                    LibraryDocument.Name = value;
                }
            }
        }

        #endregion
    }
}
