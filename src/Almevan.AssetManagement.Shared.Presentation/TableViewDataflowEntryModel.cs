using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// A row of the dataflows table: a segment of a dataflow, the rows of a dataflow being grouped under its name.
    /// </summary>
    public class TableViewDataflowEntryModel : TableViewDataflowSegmentEntryModel
    {
        #region Constructors

        public TableViewDataflowEntryModel(Diagram diagram, Dataflow dataflow, DataflowSegment dataflowSegment)
            : base(diagram, dataflow, dataflowSegment)
        {
        }

        #endregion

        #region Properties

        public string DataflowUid
        {
            get { return Dataflow.Uid; }
        }

        public string DataflowName
        {
            get { return Dataflow.Name; }
        }

        public string DataflowDisplayName
        {
            get { return Dataflow.DisplayName; }
        }

        public string DataflowDescription
        {
            get { return Dataflow.Description; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A copy of the segment of the row.
        /// </summary>
        public DataflowSegment GetDataflowSegmentObjectFromModel()
        {
            return new DataflowSegment(DataflowSegment);
        }

        #endregion
    }
}
