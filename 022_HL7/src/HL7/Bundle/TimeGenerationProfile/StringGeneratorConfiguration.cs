namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public class StringGeneratorConfiguration
    {
    }
}
