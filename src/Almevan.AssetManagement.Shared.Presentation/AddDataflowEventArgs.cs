using System.ComponentModel;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Arguments of the request to add a diagram item at the end of a dataflow; a handler may refuse it with <see cref="CancelEventArgs.Cancel"/>.
    /// </summary>
    public class AddDataflowEventArgs : CancelEventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AddDataflowEventArgs"/> class.
        /// </summary>
        /// <param name="dataflow">The dataflow being extended.</param>
        /// <param name="diagramItem">The diagram item to add at its end.</param>
        public AddDataflowEventArgs(DataflowModel dataflow, DiagramItemModel diagramItem)
        {
            Dataflow = dataflow;
            DiagramItem = diagramItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The dataflow being extended.
        /// </summary>
        public DataflowModel Dataflow { get; private set; }

        /// <summary>
        /// The diagram item to add at the end of the dataflow.
        /// </summary>
        public DiagramItemModel DiagramItem { get; private set; }

        #endregion
    }
}
