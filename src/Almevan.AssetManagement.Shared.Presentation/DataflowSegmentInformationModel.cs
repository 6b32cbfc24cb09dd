using System.ComponentModel;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// A segment of a dataflow, with its place in the dataflow, as shown in the information box and edited in its dialog.
    /// </summary>
    public class DataflowSegmentInformationModel
    {
        #region Fields

        private BindingList<OpenSaveEntry> _documents;

        #endregion

        #region Constructors

        /// <summary>
        /// The segment at the given index of a dataflow.
        /// </summary>
        public DataflowSegmentInformationModel(Dataflow dataflow, int segmentIndex)
        {
            Dataflow = dataflow;
            CurrentSegmentIndex = segmentIndex;
            Segment = dataflow != null && segmentIndex >= 0 && segmentIndex < dataflow.Segments.Count ? dataflow.Segments[segmentIndex] : null;
        }

        /// <summary>
        /// A copy to edit: the dataflow and its segment are copied.
        /// </summary>
        public DataflowSegmentInformationModel(DataflowSegmentInformationModel copy)
            : this(copy != null && copy.Dataflow != null ? new Dataflow(copy.Dataflow) : null, copy != null ? copy.CurrentSegmentIndex : -1)
        {
        }

        #endregion

        #region Properties

        public Dataflow Dataflow { get; private set; }

        public DataflowSegment Segment { get; private set; }

        /// <summary>
        /// Index of the segment in its dataflow.
        /// </summary>
        public int CurrentSegmentIndex { get; private set; }

        /// <summary>
        /// Number of segments of the dataflow.
        /// </summary>
        public int TotalSegmentCount
        {
            get { return Dataflow != null ? Dataflow.Segments.Count : 0; }
        }

        /// <summary>
        /// The documents attached to the segment.
        /// </summary>
        public BindingList<OpenSaveEntry> Documents
        {
            get
            {
                if (_documents == null && Segment != null)
                {
                    _documents = new BindingList<OpenSaveEntry>(Segment.Documents);
                }
                return _documents;
            }
        }

        #endregion
    }
}
