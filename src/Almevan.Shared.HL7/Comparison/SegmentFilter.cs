/*
 * Describes a filter for one HL7 segment that maps to XML as a Name attribute plus repeated
 * FieldLinkFilter elements, while Description and SpecificationName stay out of XML. The field
 * filters live in a lazily created list, and they are looked up by Position.
 */
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    public class SegmentFilter
    {
        private List<FieldLinkFilter> _fieldLinkFilters;

        public SegmentFilter() { }

        /// <summary>
        /// A null source leaves every property unset; otherwise the list is rebuilt with new
        /// FieldLinkFilter objects.
        /// </summary>
        public SegmentFilter(SegmentFilter copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Description = copy.Description;
                SpecificationName = copy.SpecificationName;

                if (copy.FieldLinkFilters != null)
                {

                    FieldLinkFilters = new List<FieldLinkFilter>();

                    foreach (FieldLinkFilter fieldLinkFilter in copy.FieldLinkFilters)
                    {
                        FieldLinkFilters.Add(new FieldLinkFilter(fieldLinkFilter, 0));
                    }
                }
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
            // The getter creates an empty list when none exists, even after null is assigned, so
            // it never returns null.
            get
            {
                if(_fieldLinkFilters == null)
                {
                    _fieldLinkFilters = new List<FieldLinkFilter>();
                }

                return _fieldLinkFilters;
            }
            set { _fieldLinkFilters = value; }
        }

        /// <summary>
        /// This is true once the list exists, even if it is empty. Any read of FieldLinkFilters,
        /// including the lookups below, makes it true.
        /// </summary>
        [XmlIgnore]
        public bool ContainsFieldLinkFilters
        {
            get { return _fieldLinkFilters != null; }
        }

        public bool ContainsFieldLinkFilter(int position)
        {
            if (FieldLinkFilters == null || FieldLinkFilters.Count == 0)
            {
                return false;
            }

            return FieldLinkFilters.Any(fieldLinkFilter => fieldLinkFilter.Position == position);
        }

        /// <summary>
        /// If two entries share a Position, the first one in list order is returned; with no match,
        /// the result is null.
        /// </summary>
        public FieldLinkFilter GetFieldLinkFilter(int position)
        {
            if (FieldLinkFilters == null || FieldLinkFilters.Count == 0)
            {
                return null;
            }

            return FieldLinkFilters.FirstOrDefault(fieldLinkFilter => fieldLinkFilter.Position == position);
        }
    }
}
