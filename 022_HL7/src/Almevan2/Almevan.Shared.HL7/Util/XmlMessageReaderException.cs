namespace Almevan.Shared.HL7.Message
{
    public class XmlMessageReaderException : System.Exception
    {
    }
}
