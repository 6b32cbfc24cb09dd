/*
 * Contract for element lists that write themselves through a supplied XmlWriter.
 */
using System.Xml;

namespace Almevan.Connectors.Mirth3
{
    public interface IElementList
    {
        void WriteXml(XmlWriter writer);
    }
}
