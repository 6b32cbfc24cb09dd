using System.Collections.Generic;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Asks for the context menu actions of the diagram, for the dataflows, the dataflow segment or the dataflow segment item under the cursor.
    /// </summary>
    public class DiagramActionsNeededEventArgs : ActionsNeededEventArgs
    {
        #region Constructors

        /// <summary>
        /// Actions for the given dataflows (or for the selection when there are none).
        /// </summary>
        public DiagramActionsNeededEventArgs(List<DataflowModel> dataflows)
        {
            Dataflows = dataflows;
        }

        /// <summary>
        /// Actions for a dataflow segment.
        /// </summary>
        public DiagramActionsNeededEventArgs(DataflowSegmentInformationModel dataflowSegment)
        {
            DataflowSegment = dataflowSegment;
        }

        /// <summary>
        /// Actions for a dataflow segment item.
        /// </summary>
        public DiagramActionsNeededEventArgs(DataflowSegmentItemInformationModel dataflowSegmentItem)
        {
            DataflowSegmentItem = dataflowSegmentItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The dataflows under the cursor.
        /// </summary>
        public List<DataflowModel> Dataflows { get; private set; }

        /// <summary>
        /// The dataflow segment under the cursor.
        /// </summary>
        public DataflowSegmentInformationModel DataflowSegment { get; private set; }

        /// <summary>
        /// The dataflow segment item under the cursor.
        /// </summary>
        public DataflowSegmentItemInformationModel DataflowSegmentItem { get; private set; }

        /// <summary>
        /// Whether there are dataflows to choose from.
        /// </summary>
        public bool ContainsDataflow
        {
            get { return Dataflows != null && Dataflows.Count > 0; }
        }

        /// <summary>
        /// Whether the actions are for a dataflow segment.
        /// </summary>
        public bool ContainsDataflowSegment
        {
            get { return DataflowSegment != null; }
        }

        /// <summary>
        /// Whether the actions are for a dataflow segment item.
        /// </summary>
        public bool ContainsDataflowSegmentItem
        {
            get { return DataflowSegmentItem != null; }
        }

        #endregion
    }
}
