using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7.Comparison
{
    /// <summary>
    /// Field -> DataType -> Field -> DataType
    /// </summary>
    public class FieldLinkFilter
    {
        public FieldLinkFilter()
        { }

        public FieldLinkFilter(FieldLinkFilter copy, int level)
            : this(copy, true, level)
        {
        }

        public FieldLinkFilter(FieldLinkFilter copy, bool copyChildren, int level)
        {
            if (copy != null)
            {
                Position = copy.Position;
                Description = copy.Description;
                SpecificationName = copy.SpecificationName;

                if ((level < MAXIMUM_SEGMENT_DEPTH) && copyChildren && copy.ContainsFiledLinkFilters)
                {
                    FieldLinkFilters = new List<FieldLinkFilter>();

                    foreach (var fieldLinkFilter in copy.FieldLinkFilters)
                        FieldLinkFilters.Add(new FieldLinkFilter(fieldLinkFilter, copyChildren, level + 1));
                }
            }
        }

        #region Public Properties

        /// <summary>
        /// Order in the message hierarchy.
        /// </summary>
        [XmlAttribute("Position")]
        public int Position { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlIgnore]
        public string SpecificationName { get; set; }

        /// <summary>
        /// Since a child link has the same relationship as a parent, we can have embedded field link filters.
        /// </summary>
        [XmlElement("FieldLinkFilter")]
        public List<FieldLinkFilter> FieldLinkFilters
        {
            get { return _fieldLinkFilters ?? (_fieldLinkFilters = new List<FieldLinkFilter>()); }
            set { _fieldLinkFilters = value; }
        }

        public bool ContainsFiledLinkFilters => _fieldLinkFilters != null;

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Remove FieldLinkFilter from FieldLinkFilters.
        /// </summary>
        public void RemoveFieldLinkFilter(string description)
        {
            if (ContainsFiledLinkFilters && (FieldLinkFilters.Count > 0))
                FieldLinkFilters.RemoveAll(entry => entry.Description.Equals(description));
        }

        /// <summary>
        /// Determine if FieldLinkFilters contains a message at a variable depth with given description,
        /// retrieve the FieldLinkFilter.
        /// </summary>
        public bool ContainsFieldLinkFilter(string description)
        {
            return ContainsFiledLinkFilters && (FieldLinkFilters.Count > 0) && FieldLinkFilters.Any(entry => entry.Description.Equals(description));
        }

        /// <summary>
        /// Determine if FieldLinkFilters contains the FieldLinkFilter at given position.
        /// </summary>
        public bool ContainsFieldLinkFilter(int position)
        {
            return ContainsFiledLinkFilters && (FieldLinkFilters.Count > 0) && FieldLinkFilters.Any(entry => entry.Position.Equals(position));
        }

        /// <summary>
        /// Retrieve a FieldLinkFilter at given description if present, otherwise return null.
        /// </summary>
        public FieldLinkFilter GetFieldLinkFilter(string description)
        {
            if (ContainsFiledLinkFilters && (FieldLinkFilters.Count > 0))
                return FieldLinkFilters.FirstOrDefault(entry => entry.Description == description);

            return null;
        }

        #endregion Public Methods

        #region Private Constants

        private const int MAXIMUM_SEGMENT_DEPTH = 3;

        #endregion Private Constants

        #region Private Fields

        private List<FieldLinkFilter> _fieldLinkFilters;

        #endregion Private Fields
    }
}
