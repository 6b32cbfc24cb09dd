namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Positions of the fields of the message header segment (MSH).
    /// </summary>
    public enum HL7MessageHeaderSegmentPosition
    {
        MSH1FieldSeparator = 1,
        MSH2EncodingChars = 2,
        MSH3SendingApplication = 3,
        MSH4SendingFacility = 4,
        MSH5ReceivingApplication = 5,
        MSH6ReceivingFacility = 6,
        MSH9MessageType = 9,
        MSH10MessageControlID = 10,
        MSH11ProcessingID = 11,
        MSH12VersionID = 12
    }
}
