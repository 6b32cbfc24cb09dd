/*
 * Event data naming the LibrarySettings to save and optionally a single FolderSettings;
 * SpecificFolder stays null unless the two-argument constructor or its setter provides it.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class SaveLibraryEventArgs : System.EventArgs
    {
        public SaveLibraryEventArgs()
        {

        }

        public SaveLibraryEventArgs(LibrarySettings library)
        {
            this.Library = library;
        }

        /// <summary>
        /// Chains to the one-argument constructor, so Library is assigned before SpecificFolder.
        /// </summary>
        public SaveLibraryEventArgs(LibrarySettings library, FolderSettings specificFolder)
            : this(library)
        {
            SpecificFolder = specificFolder;
        }


        public LibrarySettings Library { get; set; }
        public FolderSettings SpecificFolder { get; set; }
    }
}
