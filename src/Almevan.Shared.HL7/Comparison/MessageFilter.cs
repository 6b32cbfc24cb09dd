/*
 * Names the segment links and groups of a message structure that a comparison keeps, in a form
 * read and written by XmlSerializer. Name is stored as an attribute and each SegmentLinkFilter as
 * a repeated element, while Description and SpecificationName are not stored. The copy constructor
 * makes a deep copy of the filters through SegmentLinkFilter's copy constructor.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Filter on a message structure: the segment links (and segment groups) to take into a comparison.
    /// </summary>
    public class MessageFilter
    {
        /// <summary>
        /// Null until the property getter or setter fills it; the lookups read the field directly,
        /// so a lookup never creates a list.
        /// </summary>
        private List<SegmentLinkFilter> _segmentLinkFilters;

        public MessageFilter() { }

        public MessageFilter(MessageFilter copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Description = copy.Description;
                SpecificationName = copy.SpecificationName;

                if (copy._segmentLinkFilters != null)
                    SegmentLinkFilters = copy._segmentLinkFilters.Select(s => new SegmentLinkFilter(s)).ToList();
            }
        }

        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlIgnore]
        public string Description { get; set; }

        [XmlIgnore]
        public string SpecificationName { get; set; }

        [XmlElement("SegmentLinkFilter")]
        public List<SegmentLinkFilter> SegmentLinkFilters
        {
            // Creates an empty list on first read, so callers and XmlSerializer can add to it
            // without a null check.
            get { return _segmentLinkFilters ?? (_segmentLinkFilters = new List<SegmentLinkFilter>()); }
            set { _segmentLinkFilters = value; }
        }

        public bool ContainsSegmentLinkFilter(string name)
        {
            return GetSegmentLinkFilter(name) != null;
        }

        public SegmentLinkFilter GetSegmentLinkFilter(string name)
        {
            if (_segmentLinkFilters == null)
                return null;
            // Exact, case-sensitive match; with duplicate names only the first is ever returned.
            return _segmentLinkFilters.FirstOrDefault(s => s.Name == name);
        }
    }
}
