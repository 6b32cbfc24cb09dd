/*
 * Contract for connector properties that expose a type and write themselves as XML.
 */
using System.Xml;

namespace Almevan.Connectors.Mirth3
{
    public interface IConnectorProperties
    {
        BaseDataflowSegmentItemType Type { get; }
        void WriteXml(XmlWriter writer);
    }
}
