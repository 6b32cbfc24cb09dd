namespace Almevan.Shared
{
    public enum ManageLibrarySelectionType
    {
        Library,
        Folder,
        FOLDER,
        Folders,
        LIBRARY,
        None
    }
}
