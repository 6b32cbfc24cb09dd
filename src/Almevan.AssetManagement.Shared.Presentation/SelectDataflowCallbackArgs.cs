namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Value of a context menu entry that selects one of the dataflows under the cursor.
    /// </summary>
    public class SelectDataflowCallbackArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectDataflowCallbackArgs"/> class.
        /// </summary>
        /// <param name="dataflowToSelect">The dataflow the entry selects.</param>
        public SelectDataflowCallbackArgs(DataflowModel dataflowToSelect)
        {
            DataflowToSelect = dataflowToSelect;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The dataflow the entry selects.
        /// </summary>
        public DataflowModel DataflowToSelect { get; private set; }

        #endregion
    }
}
