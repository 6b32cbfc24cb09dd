namespace Almevan.Shared
{
    /// <summary>
    /// A file watched for changes: its full path and the object it stands for.
    /// </summary>
    public class FileWatcherEntry
    {
        public FileWatcherEntry(string fullPath, object entity)
        {
            FullPath = fullPath;
            Entity = entity;
        }

        public string FullPath { get; private set; }

        public object Entity { get; private set; }
    }
}
