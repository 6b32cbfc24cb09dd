using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// What the table view shows: the systems, dataflows and dataflow segments of a group of a diagram,
    /// with check boxes when a part of the diagram is to be selected (import).
    /// </summary>
    public class TableViewModel
    {
        #region Constructors

        /// <summary>
        /// The table of a group of a diagram, read only.
        /// </summary>
        public TableViewModel(Diagram diagram, DiagramItem currentDiagramItem)
        {
            Diagram = diagram;
            CurrentDiagramItem = currentDiagramItem;
        }

        /// <summary>
        /// The table of a whole diagram.
        /// </summary>
        public TableViewModel(Diagram diagram, bool isSelectionVisible)
        {
            Diagram = diagram;
            IsSelectionVisible = isSelectionVisible;
        }

        #endregion

        #region Properties

        public Diagram Diagram { get; private set; }

        /// <summary>
        /// The group shown (the root of the diagram when null).
        /// </summary>
        public DiagramItem CurrentDiagramItem { get; private set; }

        /// <summary>
        /// Whether rows can be checked to select a part of the diagram.
        /// </summary>
        public bool IsSelectionVisible { get; private set; }

        /// <summary>
        /// The items an import inserted, with where they go.
        /// </summary>
        public List<InsertDiagramItem> InsertedItems { get; set; }

        public bool ContainsInsertedItem
        {
            get { return InsertedItems != null && InsertedItems.Count > 0; }
        }

        #endregion
    }
}
