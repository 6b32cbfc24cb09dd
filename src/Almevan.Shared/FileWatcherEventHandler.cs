/*
 * Delegate for file-watcher callbacks that receives only the event arguments, with no sender.
 */
namespace Almevan.Shared
{
  public delegate void FileWatcherEventHandler(FileWatcherEventArgs e);
}
