/*
 * Extension helpers that judge a LibraryDocument's lock against the user reported by
 * Adapter.Instance; each returns false for a null document.
 */
using Almevan.Shared;

namespace Almevan.ServerAdapter
{
    public static class LibraryDocumentUtil
    {
        public static bool IsReadOnlyOrLockedByOther(this LibraryDocument libraryDocument)
        {
            return (libraryDocument != null) && (libraryDocument.IsReadOnly || libraryDocument.IsLockedByOther());
        }

        public static bool IsLockedByOther(this LibraryDocument libraryDocument)
        {
            return (libraryDocument != null) && libraryDocument.IsLocked && !Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner);
        }

        public static bool IsLockedByMe(this LibraryDocument libraryDocument)
        {
            // Without a server, a dirty document counts as locked by me even when IsLocked is
            // false.
            return (libraryDocument != null) && ((!Adapter.Instance.UseServer && libraryDocument.IsDirty) || (libraryDocument.IsLocked && Adapter.Instance.IsCurrentUser(libraryDocument.LockOwner)));
        }
    }
}
