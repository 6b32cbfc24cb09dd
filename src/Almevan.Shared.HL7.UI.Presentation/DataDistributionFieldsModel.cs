using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// The elements chosen for the data distribution, with the specification and segments they are chosen from.
    /// </summary>
    public class DataDistributionFieldsModel
    {
        #region Events

        public event EventHandler<ListChangedEventArgs> Fields_ListChanged;

        #endregion

        #region Constructors

        public DataDistributionFieldsModel()
        {
            Fields = new BindingList<DataDistributionFieldModel>();
            Fields.ListChanged += Fields_ListChangedHandler;
        }

        #endregion

        #region Properties

        public BindingList<DataDistributionFieldModel> Fields { get; private set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public HashSet<string> SegmentNames { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the segments an element can be chosen in: those of the log, then those of the specification.
        /// </summary>
        /// <returns>Segment names.</returns>
        public List<string> GetPossibleSegments()
        {
            var segments = new List<string>();
            if (SegmentNames != null)
            {
                segments.AddRange(SegmentNames.OrderBy(name => name));
            }
            if (SpecificationDefinition != null)
            {
                segments.AddRange(SpecificationDefinition.Segments.Keys.Where(name => !segments.Contains(name)).OrderBy(name => name));
            }
            return segments;
        }

        private void Fields_ListChangedHandler(object sender, ListChangedEventArgs e)
        {
            Fields_ListChanged?.Invoke(this, e);
        }

        #endregion
    }
}
