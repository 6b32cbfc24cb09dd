using Almevan.Shared;

namespace Almevan.ServerAdapter
{
    /// <summary>
    /// Helpers on the packages of the library documents.
    /// </summary>
    public static class DocumentPackageUtil
    {
        /// <summary>
        /// Gets the size in bytes of the content of a document package.
        /// </summary>
        /// <param name="documentPackage">The document package</param>
        /// <returns>The length of the package stream, 0 when there is no content</returns>
        public static long GetSize(DocumentPackage documentPackage)
        {
            return (documentPackage != null && documentPackage.Stream != null) ? documentPackage.Stream.Length : 0;
        }
    }
}
