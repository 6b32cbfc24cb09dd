using Almevan.Connectors.HL7;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// The specification definition built from the selected eGate event types, whose trigger events are configured
    /// before the import.
    /// </summary>
    public class TriggerEventConfigurationModel
    {
        #region Constructors

        public TriggerEventConfigurationModel(BaseSpecificationDefinition specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
        }

        #endregion

        #region Properties

        public BaseSpecificationDefinition SpecificationDefinition { get; private set; }

        #endregion
    }
}
