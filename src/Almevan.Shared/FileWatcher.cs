using System;
using System.Collections.Generic;
using System.IO;

namespace Almevan.Shared
{
    /// <summary>
    /// Watches files for changes (a library document opened in an outside editor, for example)
    /// and calls <see cref="FileWatcherHandler"/> when one of them changes.
    /// </summary>
    public class FileWatcher
    {
        #region Variables

        private readonly Dictionary<string, FileSystemWatcher> _watchers = new Dictionary<string, FileSystemWatcher>(StringComparer.OrdinalIgnoreCase);
        private readonly object _lock = new object();

        #endregion

        #region Properties

        /// <summary>
        /// The method called when a watched file changed.
        /// </summary>
        public FileWatcherEventHandler FileWatcherHandler { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts watching the file: the handler is called with <paramref name="entity"/> when it changes.
        /// A file already watched is watched again for the new entity.
        /// </summary>
        /// <param name="fullPath">The full path of the file.</param>
        /// <param name="entity">The object the file stands for.</param>
        public void NotifyOnFileChanged(string fullPath, object entity)
        {
            CloseWatcher(fullPath);

            var entry = new FileWatcherEntry(fullPath, entity);
            var watcher = new FileSystemWatcher(Path.GetDirectoryName(Path.GetFullPath(fullPath)), Path.GetFileName(fullPath));
            watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.Size | NotifyFilters.FileName;
            watcher.Changed += (sender, e) => OnFileChanged(entry);
            watcher.Renamed += (sender, e) =>
            {
                if (string.Equals(e.FullPath, Path.GetFullPath(fullPath), StringComparison.OrdinalIgnoreCase))
                {
                    OnFileChanged(entry);
                }
            };

            lock (_lock)
            {
                _watchers[fullPath] = watcher;
            }
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Stops watching the file.
        /// </summary>
        /// <param name="fullPath">The full path of the file.</param>
        public void CloseWatcher(string fullPath)
        {
            FileSystemWatcher watcher;
            lock (_lock)
            {
                if (!_watchers.TryGetValue(fullPath, out watcher))
                {
                    return;
                }
                _watchers.Remove(fullPath);
            }

            watcher.EnableRaisingEvents = false;
            watcher.Dispose();
        }

        private void OnFileChanged(FileWatcherEntry entry)
        {
            FileWatcherHandler?.Invoke(new FileWatcherEventArgs(entry));
        }

        #endregion
    }
}
