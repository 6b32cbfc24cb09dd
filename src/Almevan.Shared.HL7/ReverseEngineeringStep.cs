/*
 * Values follow declaration order, so Canceled is 9 and Finished is 10, below the steps declared
 * after them; comparing steps by value gives no end point.
 */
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
        CollectMessageFlows,
        ReverseEngineeringProcess,
        /// <summary>
        /// The upper-case members are separate values, for example DATATYPEANALYSIS is 17, while
        /// the mixed-case DataTypeAnalysis is 31.
        /// </summary>
        INITIALIZATION,
        REVERSEENGINEERINGOPTIONS,
        SEGMENTANALYSIS,
        FIELDANALYSIS,
        DATATYPEANALYSIS,
        MESSAGEFLOWSANALYSIS,
        REVERSEENGINEERINGDONE,
        SelectLogSource,
        SelectLogMessages,
        SelectDistribution,
        ApplicationIdentification,
        SpecificationConstruction,
        Export,
        ControlCharacter,
        ConstructMessagesModel,
        CollectAllMessages,
        AddingSegments,
        CollectNodeMessageFlows,
        DataTypeAnalysis,
        ProbabilisticFieldAnalysis,
        /// <summary>
        /// These two aliases share 16 and 17 with FIELDANALYSIS and DATATYPEANALYSIS, so a switch
        /// cannot list both names of a pair, and ToString gives only one name for each value.
        /// </summary>
        ReadMessages = FIELDANALYSIS,
        ReadAndAnalyzeMessages = DATATYPEANALYSIS
    }
}
