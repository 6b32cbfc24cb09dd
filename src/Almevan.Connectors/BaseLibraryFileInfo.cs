/*
 * Locates a library file either by an existing document or by a folder plus the name of a file not
 * yet present. Each property derives from whichever was given, and the document's own name and
 * parent win when it is set. FullName joins the folder's root path and the name with a slash.
 */
namespace Almevan.Connectors
{
    public class BaseLibraryFileInfo
    {
        private BaseLibraryFolder _libraryFolder;
        private BaseLibraryDocument _libraryDocument;
        private string _name;

        public BaseLibraryFileInfo(BaseLibraryDocument libraryDocument)
        {
            _libraryDocument = libraryDocument;
        }

        public BaseLibraryFileInfo(BaseLibraryFolder libraryFolder, string name)
        {
            _libraryFolder = libraryFolder;
            _name = name;
        }

        /// <summary>
        /// Copies the references, not the folder or document themselves. A null copy leaves
        /// everything unset, so Name is empty and Exists is false.
        /// </summary>
        public BaseLibraryFileInfo(BaseLibraryFileInfo copy)
        {
            if (copy != null)
            {
                _libraryFolder = copy._libraryFolder;
                _libraryDocument = copy._libraryDocument;
                _name = copy._name;
            }
        }

        /// <summary>
        /// When a document is set, its Parent is returned even if a folder was also copied in.
        /// </summary>
        public BaseLibraryFolder LibraryFolder
        {
            get
            {
                if (_libraryDocument == null)
                {
                    return _libraryFolder;
                }

                return _libraryDocument.Parent;
            }
        }

        public BaseLibraryDocument LibraryDocument
        {
            get
            {
                return _libraryDocument;
            }
        }

        /// <summary>
        /// Example: a folder whose GetRootNameAndName returns "Lib/Sub", with the name "a.txt",
        /// gives "Lib/Sub/a.txt". An empty name gives "Lib/Sub", and with no folder the result
        /// starts with "/".
        /// </summary>
        public string FullName
        {
            get
            {
                if (string.IsNullOrEmpty(this.Name))
                {
                    return this.RootName;
                }

                return string.Format("{0}/{1}", this.RootName, this.Name);
            }
        }

        public string RootName
        {
            get
            {
                if (this.LibraryFolder == null)
                {
                    return string.Empty;
                }

                return this.LibraryFolder.GetRootNameAndName();
            }
        }

        public string Name
        {
            get
            {
                if (_libraryDocument != null)
                {
                    return _libraryDocument.Name;
                }

                if (_name == null)
                {
                    return string.Empty;
                }

                return _name;
            }
        }

        /// <summary>
        /// Only a document-backed instance exists; a folder-plus-name instance reports false.
        /// </summary>
        public bool Exists
        {
            get
            {
                return (_libraryDocument != null);
            }
        }
    }
}
