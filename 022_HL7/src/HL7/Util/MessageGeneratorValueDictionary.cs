namespace Almevan.Shared.HL7.Util
{
    public class MessageGeneratorValueDictionary
    {
    }
}
