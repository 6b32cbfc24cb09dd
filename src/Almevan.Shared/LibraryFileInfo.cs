/*
 * Describes a library file location, either from an existing LibraryDocument or from a folder plus
 * a name for a file that is not there yet. When a document is set, its Parent and Name take
 * precedence. Exists and Id depend only on whether a document is set.
 */
namespace Almevan.Shared
{
    public class LibraryFileInfo
    {
        private LibraryFolder _libraryFolder;
        private LibraryDocument _libraryDocument;
        private string _name;

        public LibraryFileInfo(LibraryDocument libraryDocument)
        {
            _libraryDocument = libraryDocument;
        }

        public LibraryFileInfo(LibraryFolder libraryFolder, string name)
        {
            _libraryFolder = libraryFolder;
            _name = name;
        }

        /// <summary>
        /// A null copy leaves all fields null, so Name, RootName, Id and FullName all become empty
        /// strings and Exists is false.
        /// </summary>
        public LibraryFileInfo(LibraryFileInfo copy)
        {
            if (copy != null)
            {
                _libraryFolder = copy._libraryFolder;
                _libraryDocument = copy._libraryDocument;
                _name = copy._name;
            }
        }

        public LibraryFolder LibraryFolder
        {
            get { return _libraryDocument == null ? _libraryFolder : _libraryDocument.Parent; }
        }

        public LibraryDocument LibraryDocument
        {
            get { return _libraryDocument; }
        }

        public string FullName
        {
            // With RootName R and Name "report", this gives R + "/report". With an empty name it
            // is just R. With no folder and name "x", it is "/x".
            get { return string.IsNullOrEmpty(Name) ? RootName : RootName + @"/" + Name; }
        }

        public string RootName
        {
            get
            {
                return LibraryFolder == null ? string.Empty : LibraryFolder.GetRootNameAndName();
            }
        }

        public string Name
        {
            get { return _libraryDocument == null ? _name == null ? string.Empty : _name : _libraryDocument.Name; }
        }

        public string Id { get { return LibraryDocument == null ? string.Empty : LibraryDocument.Id; } }

        public bool Exists { get { return _libraryDocument != null; } }
    }
}
