/*
 * Contract for reading de-identification settings, together with their fields and data types, from
 * XML through an XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.Xml
{
    public interface IDeIdentificationSettingsReader
    {
        DeIdentificationSettings ReadDeIdentificationSettings(
            XmlReader reader
        );

        DeIdentificationField ReadDeIdentificationField(
            XmlReader reader
        );

        DeIdentificationDataType ReadDeIdentificationDataType(
            XmlReader reader
        );
    }
}
