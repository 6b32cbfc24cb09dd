namespace Almevan.Shared.HL7
{
    public enum SpecificationFilterType
    {
        Message,
        Segment,
        DataType,
        Table,
        Elements,
        Field,
        // The message tab and grid under the names the views use (the filter dialog shows the Message tab as TriggerEvent).
        Trigger = Message,
        TriggerEvent = Message
    }
}
