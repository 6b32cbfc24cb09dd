/*
 * Contract for building de-identification settings from an XmlReader, with separate reads for the
 * settings root, a single field entry and a single data type entry.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public interface IDeIdentificationSettingsReader
    {
        DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader);
        DeIdentificationField ReadDeIdentificationField(XmlReader reader);
        DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader);
    }
}
