using System;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Arguments of the request to insert a diagram item in the middle of a dataflow segment.
    /// </summary>
    public class InsertItemInDataflowEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InsertItemInDataflowEventArgs"/> class.
        /// </summary>
        /// <param name="item">The diagram item to insert.</param>
        /// <param name="dataflow">The dataflow that receives the item.</param>
        /// <param name="dataflowSegment">The segment of the dataflow the item is dropped on.</param>
        public InsertItemInDataflowEventArgs(DiagramItemModel item, DataflowModel dataflow, DataflowSegment dataflowSegment)
        {
            Item = item;
            Dataflow = dataflow;
            DataflowSegment = dataflowSegment;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The diagram item to insert.
        /// </summary>
        public DiagramItemModel Item { get; private set; }

        /// <summary>
        /// The dataflow that receives the item.
        /// </summary>
        public DataflowModel Dataflow { get; private set; }

        /// <summary>
        /// The segment of the dataflow the item is dropped on.
        /// </summary>
        public DataflowSegment DataflowSegment { get; private set; }

        #endregion
    }
}
