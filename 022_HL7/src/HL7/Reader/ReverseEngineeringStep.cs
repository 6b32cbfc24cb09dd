namespace Almevan.Shared.HL7
{
    /// <summary>
    /// This enumeration defines the different step possible for the reverse-engineering.
    /// </summary>
    public enum ReverseEngineeringStep
    {
        FileSelection,
        SpecificationDefinitionSelection,
        FilterSelection,
        SendingAndReceivingApplicationFilter,
        ProcessInitialization,
        OptionsChoice,
        SegmentPositioning,
        BasicFieldAnalysis,
        AdvancedFieldAnalysis,
        Canceled,
        Finished,
        CollectMessageFlows
    }
}
