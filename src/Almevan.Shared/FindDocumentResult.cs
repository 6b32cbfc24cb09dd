/*
 * Carries the outcome of a document lookup: a local path plus two flags named for library and
 * server use.
 */
namespace Almevan.Shared
{
    public class FindDocumentResult
    {
        #region Construtors

        public FindDocumentResult()
        {
        }

        public FindDocumentResult(string localPath, bool useLibrary, bool useServer)
        {
            LocalPath = localPath;
            UseLibrary = useLibrary;
            UseServer = useServer;
        }

        #endregion

        #region Properties

        public string LocalPath { get; set; }

        public bool UseLibrary { get; set; }
        public bool UseServer { get; set; }

        /// <summary>
        /// True whenever LocalPath is non-empty, independent of UseLibrary and UseServer.
        /// </summary>
        public bool Found
        {
            get
            {
                return !string.IsNullOrEmpty(LocalPath);
            }
        }

        #endregion
    }


}
