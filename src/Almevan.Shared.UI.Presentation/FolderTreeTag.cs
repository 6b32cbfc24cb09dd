/*
 * Tree tag wrapping a LibraryFolder that exposes its name, saved state and access flags; each
 * property reads through to the folder, and with no folder reads give empty or false while writes
 * are ignored.
 */
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class FolderTreeTag
    {
        #region Constructor

        public FolderTreeTag()
        {
        }

        public FolderTreeTag(LibraryFolder libraryFolder)
        {
            LibraryFolder = libraryFolder;
        }

        #endregion

        #region Properties

        public LibraryFolder LibraryFolder { get; set; }

        /// <summary>
        /// Unlike the document tag's Name, no characters are stripped here; the value reaches the
        /// folder unchanged.
        /// </summary>
        public string Name
        {
            get
            {
                if (LibraryFolder == null)
                {
                    return string.Empty;
                }
                return LibraryFolder.Name;
            }
            set
            {
                if (LibraryFolder != null)
                {
                    LibraryFolder.Name = value;
                }
            }
        }

        /// <summary>
        /// Read-only here: there is no setter for the folder's saved state.
        /// </summary>
        public bool IsSaved
        {
            get
            {
                if (LibraryFolder == null)
                {
                    return false;
                }
                return LibraryFolder.IsSaved;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                if (LibraryFolder == null)
                {
                    return false;
                }
                return LibraryFolder.IsReadOnly;
            }
            set
            {
                if (LibraryFolder != null)
                {
                    LibraryFolder.IsReadOnly = value;
                }
            }
        }

        public bool IsWriteOnly
        {
            get
            {
                if (LibraryFolder == null)
                {
                    return false;
                }
                return LibraryFolder.IsWriteOnly;
            }
            set
            {
                if (LibraryFolder != null)
                {
                    LibraryFolder.IsWriteOnly = value;
                }
            }
        }

        /// <summary>
        /// True only when the folder is neither read-only nor write-only; with no folder both flags
        /// read false, so this returns true.
        /// </summary>
        public bool IsCurrentUserFolderManager
        {
            get { return !IsReadOnly && !IsWriteOnly; }
        }

        #endregion
    }
}
