/*
 * Describes one file to open or save, held as a local FileInfo, a library file, or both, and gives
 * the rest of the program its names, existence and package type. Most getters prefer the library
 * file when one is set, fall back to the local file, and return an empty string or false when
 * neither is present. UsableFullName turns a local zip package into a single merged temporary file
 * on first use and caches that path. Static helpers build entries from a list of paths and check a
 * proposed file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public class OpenSaveEntry
    {
        /// <summary>
        /// Path of the merged file built from an unzipped package; UsableFullName sets it once and
        /// nothing clears it, so later calls reuse it.
        /// </summary>
        private string _unzippedFullName;

        public const string DATA_FORMAT = "OpenSaveEntry";

        public OpenSaveEntry()
        {
            // Only this constructor marks the entry empty; the other constructors leave IsEmpty
            // false, and the copy constructor carries the copied value over.
            IsEmpty = true;
        }

        public OpenSaveEntry(string fileName)
            : this(new FileInfo(fileName))
        { }

        public OpenSaveEntry(FileInfo localFile)
        {
            LocalFile = localFile;
        }

        public OpenSaveEntry(FileInfo localFile, LibraryFileInfo libraryFile)
            : this(localFile)
        {
            LibraryFile = libraryFile;
        }

        /// <summary>
        /// Builds fresh FileInfo objects from the copied full path, so the two entries do not share
        /// them; a null copy gives an entry with no files and IsEmpty false.
        /// </summary>
        public OpenSaveEntry(OpenSaveEntry copy)
        {
            if (copy != null)
            {
                IsEmpty = copy.IsEmpty;
                Encoding = copy.Encoding;

                if (copy.LocalFile != null)
                {
                    LocalFile = new FileInfo(copy.LocalFile.FullName);
                }
                if (copy.LibraryFile != null)
                {
                    LibraryFile = new LibraryFileInfo(copy.LibraryFile);
                }
            }
        }

        public bool IsEmpty { get; private set; }

        public System.Text.Encoding Encoding { get; set; }

        public FileInfo LocalFile { get; private set; }

        public LibraryFileInfo LibraryFile { get; private set; }

        public bool UseLibrary { get { return LibraryFile != null; } }

        public string LocalFullName { get { return LocalFile == null ? string.Empty : LocalFile.FullName; } }

        public string LocalName { get { return LocalFile == null ? string.Empty : LocalFile.Name; } }

        public string LocalNameWithoutExtension
        {
            // Strips the extension text from the name, so report.docx gives report; a name with no
            // extension is returned whole.
            get { return LocalFile == null ? string.Empty : string.IsNullOrEmpty(LocalFile.Extension) ? LocalName : LocalName.Replace(LocalFile.Extension, string.Empty); }
        }

        public bool LocalExists { get { return LocalFile == null ? false : LocalFile.Exists; } }

        public string LibraryFullName { get { return UseLibrary ? LibraryFile.FullName : string.Empty; } }

        public string LibraryName { get { return UseLibrary ? LibraryFile.Name : string.Empty; } }

        public bool LibraryExists { get { return UseLibrary ? LibraryFile.Exists : false; } }

        public string DisplayFullName { get { return UseLibrary ? LibraryFile.FullName : LocalFile == null ? string.Empty : LocalFile.FullName; } }

        public string DisplayName { get { return UseLibrary ? LibraryFile.Name : LocalFile == null ? string.Empty : LocalFile.Name; } }

        public string DisplayDirectoryName
        {
            get
            {
                if (UseLibrary)
                {
                    return LibraryFile.RootName;
                }
                else if (LocalFile != null)
                {
                    // A local path that names a directory is returned as is, while a file path
                    // yields its parent, so docs\a.txt gives docs.
                    return (LocalFile.Attributes & FileAttributes.Directory) != FileAttributes.Directory ? Path.GetDirectoryName(LocalFile.FullName) : LocalFile.FullName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string UsableFullName
        {
            get
            {
                // The cache field is set before merging, so the unzip runs at most once per entry;
                // if the merge fails, it is not retried and the getter falls back to
                // LocalFullName.
                if (string.IsNullOrEmpty(_unzippedFullName) && !string.IsNullOrEmpty(LocalFullName) && LocalFullName.GetDocumentPackageTypeFromName() == DocumentPackageType.Zip)
                {
                    // Each unzip goes to a new folder named by RandomUtil.GetGUID under the unzip
                    // temp path, so separate entries extract to separate folders.
                    var dest = Path.Combine(LibraryUtil.UnzipTempPath, RandomUtil.GetGUID());
                    var fileLst = ZipUtil.Unzip(LocalFullName, dest);
                    _unzippedFullName = Path.Combine(dest, "merge");
                    FileUtil.MergeFiles(_unzippedFullName, fileLst);
                }

                // Falls back to the original path when no merge file was produced or it has since
                // been removed.
                return string.IsNullOrEmpty(_unzippedFullName) || !File.Exists(_unzippedFullName) ? LocalFullName : _unzippedFullName;
            }
        }

        public DocumentPackageType DocumentPackageType
        {
            get
            {
                //Get type from library file first.
                if (LibraryExists)
                {
                    // Requires the library file to exist, so a library file that is set but
                    // missing is passed over in favour of the local file.
                    return LibraryFile.LibraryDocument.Type;
                }

                //Get type from local file extension.
                if (LocalExists)
                {
                    // Only an existing local file counts, and its extension picks the type; when
                    // neither file exists the result is Generic.
                    return LocalFile.Extension.GetDocumentPackageTypeFromExtension();
                }

                return DocumentPackageType.Generic;
            }
        }

        public void SetLocalFile(string filePath)
        {
            LocalFile = new FileInfo(filePath);
        }

        public void SetLibraryFile(LibraryDocument libraryDocument)
        {
            LibraryFile = new LibraryFileInfo(libraryDocument);
        }

        public void SetLibraryFile(LibraryFolder libraryFolder, string name)
        {
            LibraryFile = new LibraryFileInfo(libraryFolder, name);
        }

        public FileEntry ToFileEntry()
        {
            // FileName holds the library full name for library entries and the local full path
            // otherwise, matching the UseLibrary flag copied alongside it.
            return new FileEntry
            {
                UseLibrary = UseLibrary,
                FileName = UseLibrary ? LibraryFullName : LocalFullName
            };
        }

        public DistinctOpenSaveEntryKey ToDistinctKey()
        {
            return new DistinctOpenSaveEntryKey(this);
        }

        public static List<OpenSaveEntry> GetList(IEnumerable<string> files)
        {
            var entryList = new List<OpenSaveEntry>();

            foreach (var file in files)
            {
                // A directory expands into one entry per path returned by
                // FileUtil.ListFileInDirectory; any other path, even a missing one, becomes a
                // single entry, and input order is kept.
                if (Directory.Exists(file))
                {
                    entryList.AddRange(FileUtil.ListFileInDirectory(file, true).Select(p => new OpenSaveEntry(p)));
                    continue;
                }

                entryList.Add(new OpenSaveEntry(file));
            }

            return entryList;
        }

        public static bool FilenameValidation(string value, out string tooltip)
        {
            tooltip = string.Empty;
            // The checks run in order and stop at the first failure, leaving that message in
            // tooltip; a valid name returns true with tooltip empty.
            if (string.IsNullOrEmpty(value))
            {
                tooltip = Resource.ResourceManager.GetResource("lblFilenameValidation_EmptyFilemane");
                return false;
            }

            // Any one of these characters fails the name, so a:b is rejected here before the
            // leading-dot check runs.
            if (value.IndexOfAny(new[] { '[', ']', '?', ':', '\\', '/', '*', '\"', '<', '>', '|', ',' }) != -1)
            {
                tooltip = Resource.ResourceManager.GetResource("lblFilenameValidation_InvalidCharacter");
                return false;
            }


            // Reached only by names free of those characters, so .config fails here.
            if (value.StartsWith("."))
            {
                tooltip = Resource.ResourceManager.GetResource("lblFilenameValidation_StartsWithDot");
                return false;
            }

            return true;
        }
    }
}
