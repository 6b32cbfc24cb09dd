using System;
using System.IO;
using System.Threading;
using System.Xml;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Document library utility: access to the library documents through the library provider
    /// (the server adapter registers on the *_Needed events), the library file and the temporary library folders.
    /// </summary>
    public static class LibraryUtil
    {
        #region Constants

        private const string TEMP_FOLDER_NAME = "AlmevanLibrary";
        private const string UNZIP_TEMP_FOLDER_NAME = "AlmevanUnzip";
        private const int TEMP_FILE_MAX_AGE_IN_DAYS = 1;

        #endregion

        #region Events

        /// <summary>
        /// Raised to find a library document by id or by library path.
        /// </summary>
        public static event EventHandler<GetLibraryDocumentEventArgs> GetLibraryDocument_Needed;

        /// <summary>
        /// Raised to copy a library document to a local file.
        /// </summary>
        public static event EventHandler<DownloadLibraryDocumentEventArgs> DownloadLibraryDocument_Needed;

        /// <summary>
        /// Raised to find a library folder by library path.
        /// </summary>
        public static event EventHandler<GetLibraryFolderEventArgs> GetLibraryFolder_Needed;

        /// <summary>
        /// Raised to list the documents of a library folder.
        /// </summary>
        public static event EventHandler<ListLibraryFolderEventArgs> ListLibraryFolder_Needed;

        /// <summary>
        /// Raised to save a document into the library.
        /// </summary>
        public static event EventHandler<SaveLibraryDocumentEventArgs> SaveLibraryDocument_Needed;

        /// <summary>
        /// Raised to find a document by path, in the library or on disk.
        /// </summary>
        public static event EventHandler<FindDocumentEventArgs> FindDocument_Needed;

        #endregion

        #region Properties

        /// <summary>
        /// Temporary folder of the documents copied out of the library (ends with a directory separator).
        /// </summary>
        public static string TempPath
        {
            get { return Path.Combine(Path.GetTempPath(), TEMP_FOLDER_NAME) + Path.DirectorySeparatorChar; }
        }

        /// <summary>
        /// Temporary folder of the unzipped packages (ends with a directory separator).
        /// </summary>
        public static string UnzipTempPath
        {
            get { return Path.Combine(Path.GetTempPath(), UNZIP_TEMP_FOLDER_NAME) + Path.DirectorySeparatorChar; }
        }

        #endregion

        #region Library documents

        /// <summary>
        /// Finds a library document by its library path.
        /// </summary>
        public static GetLibraryDocumentResult GetLibraryDocument(string libraryFullName)
        {
            return GetLibraryDocument(null, libraryFullName);
        }

        /// <summary>
        /// Finds a library document by id, else by library path.
        /// </summary>
        public static GetLibraryDocumentResult GetLibraryDocument(string id, string libraryFullName)
        {
            GetLibraryDocumentEventArgs args = new GetLibraryDocumentEventArgs { Id = id, LibraryFullName = libraryFullName };
            GetLibraryDocument_Needed?.Invoke(null, args);
            return new GetLibraryDocumentResult { OpenSaveEntry = args.OpenSaveEntry, UseServer = args.UseServer };
        }

        /// <summary>
        /// Copies the library document of the entry to a local file and sets it as the entry's local file.
        /// </summary>
        public static void DownloadLibraryDocument(OpenSaveEntry openSaveEntry)
        {
            if (openSaveEntry != null && openSaveEntry.UseLibrary)
            {
                DownloadLibraryDocument_Needed?.Invoke(null, new DownloadLibraryDocumentEventArgs { OpenSaveEntry = openSaveEntry });
            }
        }

        /// <summary>
        /// Saves a document into the library.
        /// </summary>
        public static void SaveLibraryDocument(LibraryDocument libraryDocument, object document)
        {
            SaveLibraryDocument_Needed?.Invoke(null, new SaveLibraryDocumentEventArgs { LibraryDocument = libraryDocument, Document = document });
        }

        /// <summary>
        /// Finds a library folder by its library path.
        /// </summary>
        public static GetLibraryFolderResult GetLibraryFolder(string libraryFullName)
        {
            GetLibraryFolderEventArgs args = new GetLibraryFolderEventArgs(libraryFullName);
            GetLibraryFolder_Needed?.Invoke(null, args);
            return new GetLibraryFolderResult(args.OpenSaveEntry, args.UseServer);
        }

        /// <summary>
        /// Lists the documents of a library folder (not found when the directory is not a library folder).
        /// </summary>
        public static ListLibraryFolderResult ListLibraryFolder(string directory, bool recursive, string filenamePattern, bool useRegex)
        {
            ListLibraryFolderEventArgs args = new ListLibraryFolderEventArgs(directory, recursive, filenamePattern, useRegex);
            ListLibraryFolder_Needed?.Invoke(null, args);
            return new ListLibraryFolderResult(args.DirectoryListing, args.UseServer);
        }

        /// <summary>
        /// Finds a document by path: in the library (copied to a local file) or on disk.
        /// </summary>
        public static FindDocumentResult FindDocument(string path)
        {
            FindDocumentEventArgs args = new FindDocumentEventArgs(path);
            if (FindDocument_Needed != null)
            {
                FindDocument_Needed(null, args);
            }
            else if (File.Exists(path))
            {
                args.LocalPath = path;
            }
            return new FindDocumentResult(args.LocalPath, args.UseLibrary, args.UseServer);
        }

        /// <summary>
        /// Splits a library path into the path of its folder and its name.
        /// </summary>
        public static void GetParentPathAndName(string documentPath, out string parentPath, out string documentName)
        {
            parentPath = null;
            documentName = null;
            if (!string.IsNullOrEmpty(documentPath))
            {
                string path = documentPath.Replace('\\', '/').TrimEnd('/');
                int index = path.LastIndexOf('/');
                parentPath = index > 0 ? path.Substring(0, index) : string.Empty;
                documentName = index >= 0 ? path.Substring(index + 1) : path;
            }
        }

        #endregion

        #region Library file

        /// <summary>
        /// Reads a library from its XML.
        /// </summary>
        public static Library LoadLibraryXml(Stream stream)
        {
            Library library = new Library();
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true, XmlResolver = null }))
            {
                library.ReadXml(reader);
            }
            return library;
        }

        /// <summary>
        /// Writes a library as XML into the stream (left open).
        /// </summary>
        public static void SaveLibraryXml(Stream stream, Library library)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, CloseOutput = false, Encoding = new System.Text.UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartElement(Library.XML_ELEMENT_LIBRARY);
                library.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Updates the size and last modified date of the library documents from their files on disk:
        /// the shortcut's file, or the document's file in the folder of the local library (libraryPath, null for a server library).
        /// </summary>
        public static void UpdateFileInfo(string libraryPath, Library library)
        {
            if (library == null)
            {
                return;
            }
            string directory = !string.IsNullOrEmpty(libraryPath) ? Path.GetDirectoryName(libraryPath) : null;
            foreach (LibraryDocument document in library.GetAllLibraryDocuments())
            {
                string path = document.IsShortcut ? document.ShortcutPath : directory != null ? Path.Combine(directory, document.RootName, document.Name) : null;
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    document.Size = fileInfo.Length;
                    document.LastModifiedDate = fileInfo.LastWriteTime;
                }
            }
        }

        #endregion

        #region Temporary folders

        /// <summary>
        /// Deletes, in the background, the temporary library files older than a day.
        /// </summary>
        public static void StartTempLibraryCleaner()
        {
            Thread thread = new Thread(CleanTempLibrary) { IsBackground = true, Priority = ThreadPriority.Lowest };
            thread.Start();
        }

        private static void CleanTempLibrary()
        {
            DateTime limit = DateTime.Now.AddDays(-TEMP_FILE_MAX_AGE_IN_DAYS);
            foreach (string folder in new[] { TempPath, UnzipTempPath })
            {
                if (!Directory.Exists(folder))
                {
                    continue;
                }
                FileInfo[] files;
                try
                {
                    files = new DirectoryInfo(folder).GetFiles("*", SearchOption.AllDirectories);
                }
                catch (Exception ex)
                {
                    ErrorUtil.LogDebug(ex.Message);
                    continue;
                }
                foreach (FileInfo file in files)
                {
                    try
                    {
                        if (file.LastWriteTime < limit)
                        {
                            file.Delete();
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorUtil.LogDebug(ex.Message);
                    }
                }
            }
        }

        #endregion
    }
}
