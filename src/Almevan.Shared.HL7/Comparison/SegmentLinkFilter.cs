using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Filter on a segment link of a message (or on a segment group, which then holds the filters of its own links).
    /// </summary>
    public class SegmentLinkFilter
    {
        private List<FieldLinkFilter> _fieldLinkFilters;
        private List<SegmentLinkFilter> _segmentLinkFilters;

        public SegmentLinkFilter() { }

        public SegmentLinkFilter(SegmentLinkFilter copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Description = copy.Description;
                SpecificationName = copy.SpecificationName;

                if (copy._fieldLinkFilters != null)
                    FieldLinkFilters = copy._fieldLinkFilters.Select(f => new FieldLinkFilter(f, 0)).ToList();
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

        [XmlElement("FieldLinkFilter")]
        public List<FieldLinkFilter> FieldLinkFilters
        {
            get { return _fieldLinkFilters ?? (_fieldLinkFilters = new List<FieldLinkFilter>()); }
            set { _fieldLinkFilters = value; }
        }

        /// <summary>
        /// Filters of the links of a segment group.
        /// </summary>
        [XmlElement("SegmentLinkFilter")]
        public List<SegmentLinkFilter> SegmentLinkFilters
        {
            get { return _segmentLinkFilters; }
            set { _segmentLinkFilters = value; }
        }

        /// <summary>
        /// Gets whether the filter is that of a segment group (it holds the filters of its links).
        /// </summary>
        [XmlIgnore]
        public bool IsSegmentGroup
        {
            get { return _segmentLinkFilters != null; }
        }

        public SegmentLinkFilter GetSegmentLinkFilter(string name)
        {
            if (_segmentLinkFilters == null)
                return null;
            return _segmentLinkFilters.FirstOrDefault(s => s.Name == name);
        }
    }
}
