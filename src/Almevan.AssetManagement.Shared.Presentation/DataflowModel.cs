using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Editable model of a dataflow: the path of a message from system to system, one segment per hop.
    /// While a dataflow is being drawn its last segment may be open (no second item yet).
    /// </summary>
    public class DataflowModel : DiagramElementModel
    {
        #region Fields

        private List<DataflowSegment> _segments;

        #endregion

        #region Constructors

        /// <summary>
        /// A new dataflow, with a new id and no segment.
        /// </summary>
        public DataflowModel()
        {
            Id = RandomUtil.GetGUID();
            _segments = new List<DataflowSegment>();
        }

        /// <summary>
        /// The model of a dataflow (its segments are copied).
        /// </summary>
        public DataflowModel(Dataflow dataflow)
        {
            _segments = new List<DataflowSegment>();
            if (dataflow != null)
            {
                Id = dataflow.Id;
                Uid = dataflow.Uid;
                _name = dataflow.Name;
                _displayName = dataflow.DisplayName;
                _description = dataflow.Description;
                LastModifiedDate = dataflow.LastModifiedDate;
                _segments.AddRange(dataflow.Segments.Select(p => new DataflowSegment(p)));
            }
        }

        #endregion

        #region Properties


        public List<DataflowSegment> Segments
        {
            get { return _segments; }
        }

        #endregion

        #region Segments

        /// <summary>
        /// Adds a diagram item at the end of the dataflow: it closes the open last segment, or a new segment
        /// goes from the last item to it. On an empty dataflow it opens the first segment.
        /// </summary>
        public void AddSegment(DiagramModel diagram, DiagramItemModel diagramItem)
        {
            if (diagramItem == null)
            {
                return;
            }

            var newItem = new DataflowSegmentItem() { Id = diagramItem.Id, Properties = diagramItem.Properties };
            var lastSegment = _segments.LastOrDefault();
            if (lastSegment == null)
            {
                _segments.Add(new DataflowSegment() { Item1 = newItem });
            }
            else if (lastSegment.Item2 == null)
            {
                lastSegment.Item2 = newItem;
            }
            else
            {
                var lastDiagramItem = diagram != null ? diagram.GetDiagramItem(lastSegment.Item2.Id) : null;
                var startItem = new DataflowSegmentItem() { Id = lastSegment.Item2.Id, Properties = lastDiagramItem != null ? lastDiagramItem.Properties : null };
                _segments.Add(new DataflowSegment(startItem, newItem));
            }
        }

        /// <summary>
        /// Adds a segment from a diagram item to another.
        /// </summary>
        public void AddSegment(DiagramItemModel source, DiagramItemModel destination)
        {
            if (source != null && destination != null)
            {
                _segments.Add(new DataflowSegment(
                    new DataflowSegmentItem() { Id = source.Id, Properties = source.Properties },
                    new DataflowSegmentItem() { Id = destination.Id, Properties = destination.Properties }));
            }
        }

        /// <summary>
        /// Joins another dataflow at the end of this one: its first item ends this dataflow, then its segments follow.
        /// </summary>
        public void AddDataflowSegmentItems(DiagramModel diagram, DataflowModel other)
        {
            if (other == null || other.Segments.Count == 0 || other.Segments[0].Item1 == null)
            {
                return;
            }

            var firstItemId = other.Segments[0].Item1.Id;
            if (GetLastItemId() != firstItemId && diagram != null)
            {
                AddSegment(diagram, diagram.GetDiagramItem(firstItemId));
            }

            var last = _segments.LastOrDefault();
            if (last != null && last.Item2 == null)
            {
                _segments.Remove(last);
            }
            _segments.AddRange(other.Segments.Select(p => new DataflowSegment(p)));
        }

        /// <summary>
        /// Whether a diagram item may be added at the end of the dataflow (an item does not follow itself).
        /// </summary>
        public bool CanAddDiagramItem(string itemId)
        {
            return !string.IsNullOrEmpty(itemId) && GetLastItemId() != itemId;
        }

        /// <summary>
        /// Whether a segment of the dataflow goes from or to the item.
        /// </summary>
        public bool ContainsDiagramItem(string itemId)
        {
            return !string.IsNullOrEmpty(itemId) && _segments.Any(p => (p.Item1 != null && p.Item1.Id == itemId) || (p.Item2 != null && p.Item2.Id == itemId));
        }

        /// <summary>
        /// Whether a segment of the dataflow goes from or to one of the items.
        /// </summary>
        public bool ContainsAnyDiagramItem(List<DiagramItemModel> diagramItems)
        {
            return diagramItems != null && diagramItems.Any(p => p != null && ContainsDiagramItem(p.Id));
        }

        /// <summary>
        /// Removes the segments that go from or to the item.
        /// </summary>
        public void RemoveDiagramItem(string itemId)
        {
            _segments.RemoveAll(p => (p.Item1 != null && p.Item1.Id == itemId) || (p.Item2 != null && p.Item2.Id == itemId));
        }

        /// <summary>
        /// Points the segments of the dataflow at another diagram item.
        /// </summary>
        public void ChangeDiagramItemId(string oldId, string newId)
        {
            foreach (var segment in _segments)
            {
                segment.ChangeDiagramItemId(oldId, newId);
            }
        }

        /// <summary>
        /// Whether the other dataflow goes through the same items, segment by segment.
        /// </summary>
        public bool CompareSegments(DataflowModel other)
        {
            if (other == null || other.Segments.Count != _segments.Count)
            {
                return false;
            }
            for (int i = 0; i < _segments.Count; i++)
            {
                if (!_segments[i].Compare(other.Segments[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes from another dataflow what this one does not have yet: its description, the information
        /// of the segments they share, and the segments it lacks.
        /// </summary>
        public void Merge(DataflowModel other)
        {
            if (other != null)
            {
                if (string.IsNullOrEmpty(Uid))
                {
                    Uid = other.Uid;
                }
                if (string.IsNullOrEmpty(DisplayName))
                {
                    DisplayName = other.DisplayName;
                }
                if (string.IsNullOrEmpty(Description))
                {
                    Description = other.Description;
                }
                foreach (var otherSegment in other.Segments)
                {
                    var segment = _segments.FirstOrDefault(p => p.Compare(otherSegment));
                    if (segment != null)
                    {
                        segment.Merge(otherSegment);
                        if (segment.Item1 != null)
                        {
                            segment.Item1.Merge(otherSegment.Item1);
                        }
                        if (segment.Item2 != null)
                        {
                            segment.Item2.Merge(otherSegment.Item2);
                        }
                    }
                    else
                    {
                        _segments.Add(new DataflowSegment(otherSegment));
                    }
                }
            }
        }

        /// <summary>
        /// The dataflow this model stands for.
        /// </summary>
        public Dataflow GetObjectFromModel()
        {
            var dataflow = new Dataflow(Name, DisplayName)
            {
                Id = Id,
                Uid = Uid,
                Description = Description,
                LastModifiedDate = LastModifiedDate
            };
            dataflow.Segments.AddRange(_segments.Select(p => new DataflowSegment(p)));
            return dataflow;
        }

        #endregion

        #region Methods

        private string GetLastItemId()
        {
            var lastSegment = _segments.LastOrDefault();
            if (lastSegment == null)
            {
                return null;
            }
            var lastItem = lastSegment.Item2 ?? lastSegment.Item1;
            return lastItem != null ? lastItem.Id : null;
        }

        #endregion
    }
}
