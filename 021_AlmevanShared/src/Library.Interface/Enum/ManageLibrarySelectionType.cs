namespace Almevan.Shared
{
    public enum ManageLibrarySelectionType
    {
        Library,
        Folder
    }
}
