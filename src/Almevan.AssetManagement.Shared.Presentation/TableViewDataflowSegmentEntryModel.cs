/*
 * Wraps one dataflow segment as a table row, with Item1 as the source end and Item2 as the
 * destination end. Names and display names of the ends come from diagram items looked up once in
 * the constructor, while ids, types and connection properties are read live from the segment on
 * every get. Each end-related property tolerates a missing end, giving null for text, an empty
 * string for the property list and zero for the count. Enabled is the only state the row owns, and
 * setting it to a new value raises PropertyChanged for the owning table to forward.
 */
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// A row of the dataflow segments table: one segment, from its source system to its destination system.
    /// </summary>
    public class TableViewDataflowSegmentEntryModel : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Diagram item of the source end; null when the segment has no Item1.
        /// </summary>
        private readonly DiagramItem _source;
        private readonly DiagramItem _destination;
        private bool _enabled = true;

        #endregion

        #region Constructors

        public TableViewDataflowSegmentEntryModel(Diagram diagram, Dataflow dataflow, DataflowSegment dataflowSegment)
        {
            Dataflow = dataflow;
            DataflowSegment = dataflowSegment;
            // Only the end's Id is used to find the diagram item; a null end skips the lookup and
            // leaves the field null.
            _source = dataflowSegment.Item1 != null ? diagram.GetDiagramItem(dataflowSegment.Item1.Id) : null;
            _destination = dataflowSegment.Item2 != null ? diagram.GetDiagramItem(dataflowSegment.Item2.Id) : null;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        protected Dataflow Dataflow { get; private set; }

        public DataflowSegment DataflowSegment { get; private set; }

        /// <summary>
        /// Whether the row is selected.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Setting the same value raises nothing, so refreshing every check box at once
                // notifies only the rows that really changed.
                if (_enabled != value)
                {
                    _enabled = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Enabled"));
                    }
                }
            }
        }

        public string DataflowId
        {
            get { return Dataflow.Id; }
        }

        public string DisplayName
        {
            get { return DataflowSegment.DisplayName; }
        }

        public DataflowSegmentType Type
        {
            get { return DataflowSegment.Type; }
        }

        public string SourceId
        {
            get { return DataflowSegment.Item1 != null ? DataflowSegment.Item1.Id : null; }
        }

        public string SourceName
        {
            get { return _source != null ? _source.Name : null; }
        }

        public string SourceDisplayName
        {
            get { return _source != null ? _source.DisplayName : null; }
        }

        public string SourceType
        {
            get { return DataflowSegment.Item1 != null ? DataflowSegment.Item1.Type.GetDisplayName() : null; }
        }

        /// <summary>
        /// The connection properties of the source, one per line.
        /// </summary>
        public string SourceProperties
        {
            get { return GetPropertiesText(DataflowSegment.Item1); }
        }

        public int SourcePropertyCount
        {
            // Zero when the end is missing or ContainsProperty is false, matching SourceProperties
            // being empty in those cases.
            get { return DataflowSegment.Item1 != null && DataflowSegment.Item1.ContainsProperty ? DataflowSegment.Item1.Properties.Count : 0; }
        }

        public string DestinationId
        {
            get { return DataflowSegment.Item2 != null ? DataflowSegment.Item2.Id : null; }
        }

        public string DestinationName
        {
            get { return _destination != null ? _destination.Name : null; }
        }

        public string DestinationDisplayName
        {
            get { return _destination != null ? _destination.DisplayName : null; }
        }

        public string DestinationType
        {
            get { return DataflowSegment.Item2 != null ? DataflowSegment.Item2.Type.GetDisplayName() : null; }
        }

        /// <summary>
        /// The connection properties of the destination, one per line.
        /// </summary>
        public string DestinationProperties
        {
            get { return GetPropertiesText(DataflowSegment.Item2); }
        }

        public int DestinationPropertyCount
        {
            get { return DataflowSegment.Item2 != null && DataflowSegment.Item2.ContainsProperty ? DataflowSegment.Item2.Properties.Count : 0; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds one "key display name: value" line per property, in the order Properties
        /// enumerates them, joined by "\n"; e.g. two properties with display keys "A" and "B" and
        /// values 1 and 2 give "A: 1\nB: 2". A missing end or one without properties yields an
        /// empty string, not null, unlike the name properties.
        /// </summary>
        private static string GetPropertiesText(DataflowSegmentItem item)
        {
            if (item == null || !item.ContainsProperty)
            {
                return string.Empty;
            }
            return string.Join("\n", item.Properties.Select(p => string.Format("{0}: {1}", p.Key.GetDisplayName(), p.Value)));
        }

        #endregion
    }
}
