/*
 * Contract for reading a GenerateMessageTemplateConfiguration from XML, with separate read methods
 * for its date/time, string and table generator configurations, all over the same XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    public interface IMessageTemplateConfigurationReader
    {
        GenerateMessageTemplateConfiguration ReadGenerateMessageTemplateConfiguration(XmlReader reader);
        DateTimeGeneratorConfiguration ReadDateTimeGeneratorConfiguration(XmlReader reader);
        StringGeneratorConfiguration ReadStringGeneratorConfiguration(XmlReader reader);
        TableGeneratorConfiguration ReadTableGeneratorConfiguration(XmlReader reader);
    }
}
