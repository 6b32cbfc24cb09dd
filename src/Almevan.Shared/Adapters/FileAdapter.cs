/*
 * Passes file and directory queries, reads and deletes straight through to the static System.IO
 * File and Directory methods behind IFileAdapter, so callers can use a substitute instead of the
 * real file system.
 */
using System.IO;
using System.Text;

namespace Almevan.Shared.Adapters
{    
    public class FileAdapter : IFileAdapter
    {         
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool IsDirectory(string path)
        {
            // File.GetAttributes throws when the path does not exist, so check existence first;
            // the mask keeps only the Directory flag.
            return (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
        }

        public string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            return Directory.GetFiles(path, searchPattern, searchOption);
        }

        public string ReadAllText(string path, Encoding encoding)
        {
            return File.ReadAllText(path, encoding);
        }

        public byte[] ReadAllBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }
    }
}
