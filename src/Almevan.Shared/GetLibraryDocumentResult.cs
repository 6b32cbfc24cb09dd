namespace Almevan.Shared
{
    /// <summary>
    /// A library document found by the library provider (OpenSaveEntry is null when not found).
    /// </summary>
    public class GetLibraryDocumentResult
    {
        public OpenSaveEntry OpenSaveEntry { get; set; }
        public bool UseServer { get; set; }

        public bool Found
        {
            get { return OpenSaveEntry != null; }
        }
    }
}
