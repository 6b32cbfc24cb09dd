using System;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// One HL7 element whose values are counted by the data distribution.
    /// </summary>
    public class DataDistributionFieldModel
    {
        #region Constructors

        public DataDistributionFieldModel()
        {
            Enabled = true;
            Field = -1;
            Component = -1;
            SubComponent = -1;
        }

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        public string Segment { get; set; }

        /// <summary>
        /// Gets or sets the field position (-1 when none is chosen).
        /// </summary>
        public int Field { get; set; }

        /// <summary>
        /// Gets or sets the component position (-1 for the whole field).
        /// </summary>
        public int Component { get; set; }

        /// <summary>
        /// Gets or sets the sub-component position (-1 for the whole component).
        /// </summary>
        public int SubComponent { get; set; }

        public int FieldValue
        {
            get { return Field; }
        }

        public int ComponentValue
        {
            get { return Component; }
        }

        public int SubComponentValue
        {
            get { return SubComponent; }
        }

        /// <summary>
        /// Gets or sets the specification the names of the element are read from.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        public string FieldName
        {
            get { return SpecificationDefinition != null ? SpecificationDefinition.GetFieldName(Segment, FieldValue) : string.Empty; }
        }

        public string ComponentName
        {
            get { return SpecificationDefinition != null ? SpecificationDefinition.GetComponentName(Segment, FieldValue, ComponentValue) : string.Empty; }
        }

        public string SubComponentName
        {
            get { return SpecificationDefinition != null ? SpecificationDefinition.GetSubComponentName(Segment, FieldValue, ComponentValue, SubComponentValue) : string.Empty; }
        }

        #endregion
    }
}
