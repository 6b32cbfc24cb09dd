namespace Almevan.Shared.HL7.Specification
{
    public class XmlMessageWriterException : System.Exception
    {
    }
}
