/*
 * Pairs a DiagramItem with an InsertDiagramItemType value; both are plain settable properties, and
 * the parameterless constructor leaves them at their defaults.
 */
using System;

namespace Almevan.Shared
{
    public class InsertDiagramItem
    {
        #region Constructors

        public InsertDiagramItem()
        {
        }

        public InsertDiagramItem(DiagramItem diagramItem, InsertDiagramItemType type)
        {
            DiagramItem = diagramItem;
            Type = type;
        }

        #endregion

        #region Properties

        public DiagramItem DiagramItem { get; set; }
        public InsertDiagramItemType Type { get; set; }
     
        #endregion

    }
}
