/*
 * Implemented by objects that receive the current LibraryDocument through a single setter method.
 */
namespace Almevan.Shared.UI.Presentation
{
    public interface ILibraryEntryTreeTagProvider
    {
        void SetLibraryDocument(LibraryDocument libraryDocument);
    }
}
