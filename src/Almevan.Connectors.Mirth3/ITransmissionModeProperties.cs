/*
 * Contract for transmission-mode properties that write themselves through a supplied XmlWriter.
 */
using System.Xml;

namespace Almevan.Connectors.Mirth3
{
    public interface ITransmissionModeProperties
    {
        void WriteXml(XmlWriter writer);
    }
}
