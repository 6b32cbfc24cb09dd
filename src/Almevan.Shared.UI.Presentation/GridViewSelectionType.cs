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
        /// <summary>
        /// Right click on a cell of a data row (the grid raises it as <see cref="Row"/> with the column name).
        /// </summary>
        CellRight = Row,
    }
}
