using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// An item of a dataflow segment, with its place in the dataflow, as shown in the information box and edited in its dialog.
    /// The items of a dataflow are numbered from its first item (item 1 of segment 0) to its last (item 2 of the last segment).
    /// </summary>
    public class DataflowSegmentItemInformationModel
    {
        #region Fields

        private readonly int _segmentIndex;
        private BindingList<DataflowSegmentItemPropertyModel> _properties;
        private BindingList<OpenSaveEntry> _documents;

        #endregion

        #region Constructors

        /// <summary>
        /// An item (the first or the second) of the segment at the given index of a dataflow.
        /// </summary>
        public DataflowSegmentItemInformationModel(Dataflow dataflow, int segmentIndex, bool secondItem)
        {
            Dataflow = dataflow;
            _segmentIndex = segmentIndex;
            IsSecondItem = secondItem;
            Segment = dataflow != null && segmentIndex >= 0 && segmentIndex < dataflow.Segments.Count ? dataflow.Segments[segmentIndex] : null;
            Item = Segment != null ? (secondItem ? Segment.Item2 : Segment.Item1) : null;
        }

        /// <summary>
        /// A copy to edit: the dataflow and its segment and item are copied.
        /// </summary>
        public DataflowSegmentItemInformationModel(DataflowSegmentItemInformationModel copy)
            : this(copy != null && copy.Dataflow != null ? new Dataflow(copy.Dataflow) : null, copy != null ? copy._segmentIndex : -1, copy != null && copy.IsSecondItem)
        {
        }

        #endregion

        #region Properties

        public Dataflow Dataflow { get; private set; }

        public DataflowSegment Segment { get; private set; }

        public DataflowSegmentItem Item { get; private set; }

        /// <summary>
        /// Whether the item is the second item of its segment.
        /// </summary>
        public bool IsSecondItem { get; private set; }

        /// <summary>
        /// Index of the item in its dataflow.
        /// </summary>
        public int CurrentItemIndex
        {
            get { return _segmentIndex + (IsSecondItem ? 1 : 0); }
        }

        /// <summary>
        /// Number of items of the dataflow.
        /// </summary>
        public int TotalItemCount
        {
            get { return Dataflow != null && Dataflow.Segments.Count > 0 ? Dataflow.Segments.Count + 1 : 0; }
        }

        /// <summary>
        /// The connection type of the item.
        /// </summary>
        public DataflowSegmentItemType Type
        {
            get { return Item != null ? Item.Type : default(DataflowSegmentItemType); }
            set
            {
                if (Item != null)
                {
                    Item.Type = value;
                }
            }
        }

        /// <summary>
        /// The connection properties of the item.
        /// </summary>
        public BindingList<DataflowSegmentItemPropertyModel> Properties
        {
            get
            {
                if (_properties == null && Item != null)
                {
                    _properties = new BindingList<DataflowSegmentItemPropertyModel>(Item.Properties.Keys.Select(p => new DataflowSegmentItemPropertyModel(Item, p)).ToList());
                }
                return _properties;
            }
        }

        /// <summary>
        /// The documents attached to the item.
        /// </summary>
        public BindingList<OpenSaveEntry> Documents
        {
            get
            {
                if (_documents == null && Item != null)
                {
                    _documents = new BindingList<OpenSaveEntry>(Item.Documents);
                }
                return _documents;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The dataflow up to the item before this one, left open for the dataflow to go on elsewhere (same id).
        /// </summary>
        public Dataflow GetDataflowBeforeCurrentItem()
        {
            var dataflow = new Dataflow(Dataflow);
            var itemIndex = CurrentItemIndex;
            dataflow.Segments.RemoveRange(itemIndex, dataflow.Segments.Count - itemIndex);
            if (itemIndex > 0)
            {
                dataflow.Segments[itemIndex - 1].Item2 = null;
            }
            return dataflow;
        }

        /// <summary>
        /// The dataflow from the item after this one to the end, as a new dataflow; null when nothing is left.
        /// </summary>
        public Dataflow GetRemainingDataflow()
        {
            var firstSegmentIndex = CurrentItemIndex + 1;
            if (Dataflow == null || firstSegmentIndex >= Dataflow.Segments.Count)
            {
                return null;
            }
            var dataflow = new Dataflow(Dataflow.Name, Dataflow.DisplayName)
            {
                Id = RandomUtil.GetGUID(),
                Description = Dataflow.Description
            };
            dataflow.Segments.AddRange(Dataflow.Segments.Skip(firstSegmentIndex).Select(p => new DataflowSegment(p)));
            return dataflow;
        }

        #endregion
    }
}
