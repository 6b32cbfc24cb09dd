using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// One row of the message flow identification grid (segment, field, component, sub-component).
    /// </summary>
    public class MessageFlowIdentificationFieldModel
    {
        #region Constructors

        public MessageFlowIdentificationFieldModel()
        {
        }

        public MessageFlowIdentificationFieldModel(MessageFlowIdentificationField field)
        {
            if (field != null)
            {
                Segment = field.Segment;
                Field = field.Field;
                Component = field.Component;
                SubComponent = field.SubComponent;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The specification offering the segments and fields to choose from.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition { get; set; }

        public string Segment { get; set; }

        public int Field { get; set; }

        public int Component { get; set; }

        public int SubComponent { get; set; }

        /// <summary>
        /// The field position chosen (the value of the field column).
        /// </summary>
        public int FieldValue
        {
            get { return Field; }
        }

        /// <summary>
        /// The component position chosen (the value of the component column).
        /// </summary>
        public int ComponentValue
        {
            get { return Component; }
        }

        #endregion

        #region Methods

        public MessageFlowIdentificationField GetObjectFromModel()
        {
            return new MessageFlowIdentificationField
            {
                Segment = Segment,
                Field = Field,
                Component = Component,
                SubComponent = SubComponent
            };
        }

        #endregion
    }
}
