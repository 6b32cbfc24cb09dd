namespace Almevan.Shared
{
    /// <summary>
    /// What Manage library shows: the whole library (its users and groups; None when the caller names no folder) or one
    /// folder (its permissions and notifications). The callers spell each in several ways: the names stand for one value.
    /// </summary>
    public enum ManageLibrarySelectionType
    {
        Library,
        Folder,
        FOLDER = Folder,
        Folders = Folder,
        LIBRARY = Library,
        None = Library
    }
}
