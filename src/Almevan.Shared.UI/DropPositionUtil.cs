/*
 * Translates the application's DropPosition into the Telerik tree's TreeNodeDropPosition, so
 * callers can pass presentation-layer drop decisions straight to a RadTreeView drag-and-drop
 * operation.
 */
using Almevan.Shared.UI.Presentation;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public static class DropPositionUtil
    {
        public static TreeNodeDropPosition ToTreeNodeDropPosition(this DropPosition dropPosition)
        {
            switch (dropPosition)
            {
                case DropPosition.AfterNode:
                    return TreeNodeDropPosition.AfterNode;
                case DropPosition.AsChildNode:
                    return TreeNodeDropPosition.InNode;
                case DropPosition.BeforeNode:
                    return TreeNodeDropPosition.BeforeNode;
                // None shares the default branch, so None and any value not listed above both
                // yield NoDrop, which refuses the drop.
                case DropPosition.None:
                default:
                    return TreeNodeDropPosition.NoDrop;
            }
        }
    }
}
