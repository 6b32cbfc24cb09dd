using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation.Util
{
    /// <summary>
    /// Class that handle operations on drag and drop events.
    /// </summary>
    public class LibraryDragDropUtil
    {
        /// <summary>
        /// If dragevent contains a treenode which is associated to <see cref="LibraryEntryTreeTag"/> 
        /// it will add a <see cref="OpenSaveEntry"/>
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> handling the drag/drop events</param>
        public static void AddOpenSaveEntryIfLibraryEntry(DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                var node = e.Data.GetData(typeof(TreeNode)) as TreeNode;
                var entryTag = node.Tag as LibraryEntryTreeTag;
                if (entryTag != null)
                {
                    e.Data.SetData("OpenSaveEntry", new OpenSaveEntry(null,
                        new LibraryFileInfo(entryTag.LibraryDocument)));
                }
            }
        }

        /// <summary>
        /// Checks if specific data is transfered through the drag/drop operation
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> handling the drag/drop events</param>
        public static void ManageDragEnter(DragEventArgs e)
        {
            if (e != null && e.Data != null)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false) ||
                    e.Data.GetDataPresent("OpenSaveEntry", false))
                {
                    e.Effect = DragDropEffects.All;
                }
            }
        }

        /// <summary>
        /// Checks the content of the drag and drop event and returns an associated <see cref="LibraryDragDropEventArgs"/>
        /// </summary>
        /// <param name="e">The <see cref="DragEventArgs"/> handling the drag/drop events</param>
        /// <returns>A <see cref="LibraryDragDropEventArgs"/> containing the list of Files (in case of file drag/drop) or the <see cref="OpenSaveEntry"/>
        /// (in case of drag and drop of library document)
        /// </returns>
        public static LibraryDragDropEventArgs ManageDragDrop(DragEventArgs e)
        {
            if (e != null && e.Data != null)
            {
                // Copy the dropped files (They can be dragged from Windows)
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                {
                    return new LibraryDragDropEventArgs((string[]) e.Data.GetData(DataFormats.FileDrop));
                }
                else if (e.Data.GetDataPresent("OpenSaveEntry", false))
                {
                    var entry = e.Data.GetData("OpenSaveEntry") as
                        OpenSaveEntry; //get drag and drop formats
                    if (entry != null)
                    {
                        LibraryUtil.DownloadLibraryDocument(entry);
                        return new LibraryDragDropEventArgs(entry);
                    }
                }
            }

            return null;
        }
    }
}
