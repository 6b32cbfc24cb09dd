using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// One row of the segment differences of a gap analysis: a segment link or a segment group of a message structure, on one side.
    /// </summary>
    public class SegmentComparisonEntry : BaseComparisonEntry
    {
        private readonly SegmentDefinition _segmentDefinition;
        private readonly SegmentLink _segmentLink;
        private readonly SegmentGroupLink _segmentGroupLink;
        private readonly string _eventId;
        private readonly string _groupName;

        public SegmentComparisonEntry(SegmentGroupLink segmentGroupLink, string eventId, string groupName, List<int> parentPositions, SegmentGroupDifference segmentGroupDifference)
            : this(eventId, groupName, parentPositions)
        {
            _segmentGroupLink = segmentGroupLink;
            SegmentGroupDifference = segmentGroupDifference;
        }

        public SegmentComparisonEntry(SegmentDefinition segmentDefinition, SegmentLink segmentLink, string eventId, string groupName, List<int> parentPositions, SegmentLinkDifference segmentLinkDifference)
            : this(eventId, groupName, parentPositions)
        {
            _segmentDefinition = segmentDefinition;
            _segmentLink = segmentLink;
            SegmentLinkDifference = segmentLinkDifference;
        }

        private SegmentComparisonEntry(string eventId, string groupName, List<int> parentPositions)
        {
            _eventId = eventId;
            _groupName = groupName;
            Position = parentPositions != null ? string.Join(".", parentPositions.Select(p => p + 1)) : null;
        }

        public SegmentGroupDifference SegmentGroupDifference { get; private set; }

        public SegmentLinkDifference SegmentLinkDifference { get; private set; }

        public bool IsSegmentLinkDifference
        {
            get { return SegmentLinkDifference != null; }
        }

        private bool Exists
        {
            get { return _segmentLink != null || _segmentGroupLink != null; }
        }

        /// <summary>
        /// Gets the message structure of the entry; empty when the entry is missing on this side.
        /// </summary>
        public string EventId
        {
            get { return Exists ? _eventId ?? string.Empty : string.Empty; }
        }

        /// <summary>
        /// Gets the name of the segment or segment group, without its group.
        /// </summary>
        public string ShortName
        {
            get { return _segmentLink != null ? _segmentLink.Name : _segmentGroupLink != null ? _segmentGroupLink.Name : string.Empty; }
        }

        /// <summary>
        /// Gets the name of the segment or segment group, prefixed with the group it is in.
        /// </summary>
        public string Name
        {
            get { return !Exists || string.IsNullOrEmpty(_groupName) ? ShortName : string.Format("{0}.{1}", _groupName, ShortName); }
        }

        public string LongName
        {
            get { return _segmentDefinition != null ? _segmentDefinition.LongName : string.Empty; }
        }

        /// <summary>
        /// Gets or sets the position of the entry in its message structure.
        /// </summary>
        public string Position { get; set; }

        public UsageType UsageValue
        {
            get { return _segmentLink != null ? _segmentLink.Usage : _segmentGroupLink != null ? _segmentGroupLink.Usage : default(UsageType); }
        }

        public string Usage
        {
            get { return Exists ? UsageValue.ToString() : string.Empty; }
        }

        public string Max
        {
            get { return _segmentLink != null ? _segmentLink.Max : _segmentGroupLink != null ? _segmentGroupLink.Max : string.Empty; }
        }

        public override Dictionary<string, string> CustomPropertyValues
        {
            get { return _segmentLink != null ? _segmentLink.CustomPropertyValues : _segmentGroupLink != null ? _segmentGroupLink.CustomPropertyValues : null; }
        }

        public bool IsPresenceDifference
        {
            get
            {
                List<Difference> differences = SegmentLinkDifference != null ? SegmentLinkDifference.Differences : SegmentGroupDifference != null ? SegmentGroupDifference.Differences : null;
                return differences != null && differences.Any(p => p.Attribute == DifferenceAttributeType.PresenceInReference || p.Attribute == DifferenceAttributeType.PresenceInCompared);
            }
        }

        /// <summary>
        /// Changes an attribute of the segment link or group to the value typed; true when it then equals the other side.
        /// </summary>
        public bool ModifySegmentGroupOrSegmentLink(DifferenceAttributeType attribute, string value, bool ignoreCase, bool useFuzzyMatch)
        {
            if (_segmentLink != null)
            {
                _segmentLink.Change(attribute, value);
                SegmentLink other = SegmentLinkDifference != null ? (SegmentLinkDifference.SegmentLink1 != _segmentLink ? SegmentLinkDifference.SegmentLink1 : SegmentLinkDifference.SegmentLink2) : null;
                return !_segmentLink.Compare(other, new HashSet<DifferenceAttributeType> { attribute }, ignoreCase, useFuzzyMatch).Any();
            }
            if (_segmentGroupLink != null)
            {
                _segmentGroupLink.Change(attribute, value);
                SegmentGroupLink other = SegmentGroupDifference != null ? (SegmentGroupDifference.SegmentGroupLink1 != _segmentGroupLink ? SegmentGroupDifference.SegmentGroupLink1 : SegmentGroupDifference.SegmentGroupLink2) : null;
                return !_segmentGroupLink.Compare(other, new HashSet<DifferenceAttributeType> { attribute }, ignoreCase, useFuzzyMatch).Any();
            }
            return false;
        }

        /// <summary>
        /// Copies an attribute of the left segment link or group to the right one.
        /// </summary>
        public void ModifySegmentGroupOrSegmentLinkLeftToRight(DifferenceAttributeType attribute, bool isCustomTemplateCompared)
        {
            if (SegmentLinkDifference != null && SegmentLinkDifference.SegmentLink1 != null && SegmentLinkDifference.SegmentLink2 != null)
                SegmentLinkDifference.SegmentLink2.Change(attribute, SegmentLinkDifference.SegmentLink1, isCustomTemplateCompared);
            else if (SegmentGroupDifference != null && SegmentGroupDifference.SegmentGroupLink1 != null && SegmentGroupDifference.SegmentGroupLink2 != null)
                SegmentGroupDifference.SegmentGroupLink2.Change(attribute, SegmentGroupDifference.SegmentGroupLink1, isCustomTemplateCompared);
        }

        /// <summary>
        /// Copies an attribute of the right segment link or group to the left one.
        /// </summary>
        public void ModifySegmentGroupOrSegmentLinkRightToLeft(DifferenceAttributeType attribute, bool isCustomTemplateCompared)
        {
            if (SegmentLinkDifference != null && SegmentLinkDifference.SegmentLink1 != null && SegmentLinkDifference.SegmentLink2 != null)
                SegmentLinkDifference.SegmentLink1.Change(attribute, SegmentLinkDifference.SegmentLink2, isCustomTemplateCompared);
            else if (SegmentGroupDifference != null && SegmentGroupDifference.SegmentGroupLink1 != null && SegmentGroupDifference.SegmentGroupLink2 != null)
                SegmentGroupDifference.SegmentGroupLink1.Change(attribute, SegmentGroupDifference.SegmentGroupLink2, isCustomTemplateCompared);
        }
    }
}
