namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// The kind of element to browse for
    /// </summary>
    public enum BrowseFileType
    {
        File = 0,
        Folder = 1,
        None = 2,
    }
}
