using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// A field for HL7 includes data type information.  Creating a data type from field creates a child data type, whereas
    /// creating a data type from here creates a data type on the same level.
    /// Field > dataType > field > dataType.
    /// 
    /// </summary>

    public class DataTypeFilter
    {
        public DataTypeFilter()
        { }

        public DataTypeFilter(DataTypeFilter copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Description = copy.Description;
                SpecificationName = copy.SpecificationName;

                if (copy.FieldLinkFilters != null)
                {
                    FieldLinkFilters = new List<FieldLinkFilter>();

                    foreach (var item in copy.FieldLinkFilters)
                        FieldLinkFilters.Add(new FieldLinkFilter(item, 0));
                }
            }
        }

        #region Public Properties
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

        [XmlIgnore]
        public bool ContainsFieldLinkFilters => _fieldLinkFilters != null;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Determine if DataTypeExcluded contains the FieldLinkFilter at given position.
        /// </summary>
        public bool ContainsFieldLinkFilter(int position)
        {
            if (FieldLinkFilters == null || FieldLinkFilters.Count == 0)
                return false;

            return FieldLinkFilters.Exists(fieldLinkFilter => (fieldLinkFilter.Position == position));
        }

        /// <summary>
        /// Retrieve a FieldLinkFilter at given position if present, otherwise return null. 
        /// </summary>
        public FieldLinkFilter GetFieldLinkFilter(int position)
        {
            if (FieldLinkFilters == null || FieldLinkFilters.Count == 0)
                return null;

            return FieldLinkFilters.FirstOrDefault(fieldLinkFilter => (fieldLinkFilter.Position == position));
        }

        #endregion Public Methods

        #region Private Fields

        private List<FieldLinkFilter> _fieldLinkFilters;

        #endregion Private Fields
    }
}
