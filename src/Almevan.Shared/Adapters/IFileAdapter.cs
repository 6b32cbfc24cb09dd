/*
 * Wraps file-system existence checks, directory listing, text and byte reads, and deletion behind
 * one interface.
 */
using System.Text;

namespace Almevan.Shared.Adapters
{
    public interface IFileAdapter
    {
        bool FileExists(string path);

        bool DirectoryExists(string path);

        bool IsDirectory(string path);

        /// <summary>
        /// searchOption follows System.IO.SearchOption, choosing between the top directory only and
        /// its whole subtree.
        /// </summary>
        string[] GetFiles(string path, string searchPattern,
            System.IO.SearchOption searchOption);

        string ReadAllText(string path, Encoding encoding);

        byte[] ReadAllBytes(string path);

        void Delete(string path);
    }
}
