namespace Almevan.Shared.HL7
{
    public class MessageIdentifier
    {
    }
}
