namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// The kind of selection in a grid view
    /// </summary>
    public enum GridViewSelectionType
    {
        None = 0,
        Data = 1,
        Header = 2,
        Row = 3,
        Cell = 4,
        RightHeader = 5,
        RightClick = 6,
    }
}
