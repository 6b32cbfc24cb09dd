namespace Almevan.Shared.HL7
{
    public class HL7MessageReaderException : System.Exception
    {
    }
}
