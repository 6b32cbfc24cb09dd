namespace Almevan.Shared.HL7
{
    public enum HL7MessageHeaderSegmentPosition
    {
    }
}
