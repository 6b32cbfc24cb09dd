/*
 * Holds a generated field definition, an expected field definition and a specification definition
 * as settable properties, with no logic of its own.
 */
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ReverseEngineeringDataTypeCreatorModel
    {
        /// <summary>
        /// Leaves all three properties null until they are assigned.
        /// </summary>
        public ReverseEngineeringDataTypeCreatorModel()
        {
        }

        /// <summary>
        /// Stores each argument as given, with no null checks.
        /// </summary>
        public ReverseEngineeringDataTypeCreatorModel(FieldDefinition generatedFieldDefinition, FieldDefinition expectedFieldDefinition, SpecificationDefinition specificationDefinition)
        {
            GeneratedFieldDefinition = generatedFieldDefinition;
            ExpectedFieldDefinition = expectedFieldDefinition;
            SpecificationDefinition = specificationDefinition;
        }

        public FieldDefinition GeneratedFieldDefinition { get; set; }
        public FieldDefinition ExpectedFieldDefinition { get; set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }

    }
}
