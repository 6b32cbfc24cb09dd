/*
 * Event data that handlers fill with strings: the list is created only on the first read of
 * RecentFiles, and ContainsRecentFiles reports whether any entries have been added.
 */
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public class RecentFilesNeededEventArgs : System.EventArgs
    {
        private List<string> _recentFiles = null;
        public List<string> RecentFiles
        {
            get
            {
                if (_recentFiles == null)
                {
                    _recentFiles = new List<string>();
                }
                return _recentFiles;
            }
        }

        /// <summary>
        /// Reads the backing field rather than RecentFiles, so checking never allocates the list;
        /// it is true only once at least one entry exists.
        /// </summary>
        public bool ContainsRecentFiles
        {
            get
            {
                return _recentFiles != null && _recentFiles.Count > 0;
            }
        }
    }
}
