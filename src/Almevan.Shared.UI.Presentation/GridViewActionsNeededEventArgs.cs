/*
 * Actions-needed event data for a grid view: the selection type, the column name and the
 * data-bound item, all fixed at construction through private setters.
 */
namespace Almevan.Shared.UI.Presentation
{
    public class GridViewActionsNeededEventArgs : ActionsNeededEventArgs
    {
        public GridViewActionsNeededEventArgs(GridViewSelectionType selectionType, string columnName, object dataBoundItem)
        {
            SelectionType = selectionType;
            ColumnName = columnName;
            DataBoundItem = dataBoundItem;
        }

        public GridViewSelectionType SelectionType { get; private set; }
        public string ColumnName { get; private set; }
        public object DataBoundItem { get; private set; }
    }
}
