/*
 * Pairs a diagram item with an insert kind from BaseInsertDiagramItemType; the parameterless
 * constructor leaves both at their defaults.
 */
namespace Almevan.Connectors
{
    public class BaseInsertDiagramItem
    {
        public BaseInsertDiagramItem()
        {
        }

        public BaseInsertDiagramItem(BaseDiagramItem diagramItem, BaseInsertDiagramItemType type)
        {
            this.DiagramItem = diagramItem;
            this.Type = type;
        }

        public BaseDiagramItem DiagramItem { get; set; }
        public BaseInsertDiagramItemType Type { get; set; }
    }
}
