namespace Almevan.Shared.HL7.Specification
{
    public class HL7MessageWriterException : System.Exception
    {
    }
}
