using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Raised when a watched file changed.
    /// </summary>
    public class FileWatcherEventArgs : EventArgs
    {
        public FileWatcherEventArgs(FileWatcherEntry fileWatcherEntry)
        {
            FileWatcherEntry = fileWatcherEntry;
        }

        public FileWatcherEntry FileWatcherEntry { get; private set; }
    }
}
