/*
 * Contract for reading a MessageComparisonConfiguration from XML. Each nested element type (the
 * identification and its fields, the filter and its entries) has its own read method over the same
 * XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public interface IMessageComparisonConfigurationReader
    {
        MessageComparisonConfiguration ReadMessageComparisonConfiguration(XmlReader reader);
        HL7MessageComparisonIdentification ReadMessageComparisonIdentification(XmlReader reader);
        HL7MessageComparisonIdentificationField ReadMessageComparisonIdentificationField(XmlReader reader);
        HL7MessageComparisonFilter ReadMessageComparisonFilter(XmlReader reader);
        HL7MessageComparisonFilterEntry ReadMessageComparisonFilterEntry(XmlReader reader);
    }
}
