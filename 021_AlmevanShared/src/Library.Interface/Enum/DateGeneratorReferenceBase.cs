namespace Almevan.Shared
{
    public enum DateGeneratorReferenceBase
    {
        Now,
        ActualValue,
        SpecificDate,
        Variable,
        Current,
        CurrentDate,
        CurrentDateTime,
        EnteredDate,
        InputDate,
        NOW,
        None,
        Original,
        PreviousValue,
        RANDOMDATE,
        Random,
        RandomSeedPlusNumericKey,
        SamplePattern,
        Self,
        SystemDateAndTime
    }
}
