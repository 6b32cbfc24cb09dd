/*
 * Describes a variable that points at one position in an HL7 message: segment, optional segment
 * and field repetitions, field, component and sub-component. At instantiation it produces no value
 * of its own and only registers itself with the variable context. It writes its position as XML
 * attributes after the base attributes.
 */
using System.Collections.Generic;
using System.Xml;

namespace Almevan.Shared
{

    public class HL7FieldVariable : Variable
    {

        #region FIELDS

        public const string XML_ATTRIBUTE_SEGMENT = "Segment";
        public const string XML_ATTRIBUTE_SEGMENT_REPETITION = "SegmentRepetition";
        public const string XML_ATTRIBUTE_FIELD = "Field";
        public const string XML_ATTRIBUTE_FIELD_REPETITION = "FieldRepetition";
        public const string XML_ATTRIBUTE_COMPONENT = "Component";
        public const string XML_ATTRIBUTE_SUB_COMPONENT = "SubComponent";

        #endregion


        #region PROPERTIES

        public override VariableType Type { get { return VariableType.HL7Field; } }

        public string Segment { get; set; }
        public int? SegmentRepetition { get; set; }
        public int Field { get; set; }
        public int? FieldRepetition { get; set; }
        public int Component { get; set; }
        public int SubComponent { get; set; }
        #endregion


        #region CONSTRUCTORS

        public HL7FieldVariable() { }
        public HL7FieldVariable(HL7FieldVariable copy, ObjectIdCreationType createId) : this()
        {
            CopyProperties(copy, createId);
        }

        #endregion


        #region METHODS

        public override List<string> GetReferencedGeneratorNames()
        {
            return base.GetReferencedGeneratorNames();
        }

        public override void Instantiate(Generator generator, GeneratorContext generatorContext, VariableContext variableContext)
        {
            // The previous value is cleared before registering, so the context never receives an
            // older result from this instance.
            InstantiatedObject = null;
            variableContext.AddVariable(this);
        }

        public override void WriteXml(XmlWriter writer)
        {
            base.WriteXml(writer);
            writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT, Segment);
            // Optional repetitions are written only when set, so no attribute means no repetition
            // was given; Field is always written, even when it is 0.
            if (SegmentRepetition != null) { writer.WriteAttributeString(XML_ATTRIBUTE_SEGMENT_REPETITION, SegmentRepetition.Value.ToString()); }
            writer.WriteAttributeString(XML_ATTRIBUTE_FIELD, Field.ToString());
            if (FieldRepetition != null) { writer.WriteAttributeString(XML_ATTRIBUTE_FIELD_REPETITION, FieldRepetition.Value.ToString()); }
            // Component and SubComponent values of 0 or less produce no attribute.
            if (Component > 0) { writer.WriteAttributeString(XML_ATTRIBUTE_COMPONENT, Component.ToString()); }
            if (SubComponent > 0) { writer.WriteAttributeString(XML_ATTRIBUTE_SUB_COMPONENT, SubComponent.ToString()); }
        }
        protected override void CopyProperties(Variable variable, ObjectIdCreationType createId)
        {
            base.CopyProperties(variable, createId);
            // When the source is another Variable type, only the base properties are copied and
            // the HL7 position keeps its defaults.
            var copyVariable = variable as HL7FieldVariable;
            if (copyVariable != null)
            {
                Segment = copyVariable.Segment;
                SegmentRepetition = copyVariable.SegmentRepetition;
                Field = copyVariable.Field;
                FieldRepetition = copyVariable.FieldRepetition;
                Component = copyVariable.Component;
                SubComponent = copyVariable.SubComponent;
                // The instantiated value is copied too, so a copy starts with the source's last
                // result.
                InstantiatedObject = copyVariable.InstantiatedObject;
            }
        }

        #endregion
    }

}
