using System;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Arguments of the request to create a dataflow between two diagram items.
    /// </summary>
    public class CreateDataflowEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateDataflowEventArgs"/> class.
        /// </summary>
        /// <param name="source">The item the dataflow starts from.</param>
        /// <param name="destination">The item the dataflow goes to.</param>
        public CreateDataflowEventArgs(DiagramItemModel source, DiagramItemModel destination)
        {
            Source = source;
            Destination = destination;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The item the dataflow starts from.
        /// </summary>
        public DiagramItemModel Source { get; private set; }

        /// <summary>
        /// The item the dataflow goes to.
        /// </summary>
        public DiagramItemModel Destination { get; private set; }

        #endregion
    }
}
