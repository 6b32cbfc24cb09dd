/*
 * Reports the outcome of a library-folder lookup: the matched entry, if any, and whether the
 * server should be used.
 */
namespace Almevan.Shared
{
    public class GetLibraryFolderResult
    {
        public GetLibraryFolderResult()
        {
        }

        public GetLibraryFolderResult(OpenSaveEntry openSaveEntry, bool useServer)
        {
            OpenSaveEntry = openSaveEntry;
            UseServer = useServer;
        }

        public OpenSaveEntry OpenSaveEntry { get; set; }
        public bool UseServer { get; set; }

        public bool Found
        {
            // Derived solely from the entry being non-null; UseServer is independent of it.
            get { return OpenSaveEntry != null; }
        }
    }
}
