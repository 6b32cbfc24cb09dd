/*
 * A named, typed control value that reports whether it holds data and writes itself to XML.
 */
using System.Xml;

namespace Almevan.Shared
{
    public interface ICustomControlValue
    {
        string Name { get; set; }
        CustomControlType Type { get; }
        object Value { get; set; }

        bool ContainsData { get; }

        void WriteXml(XmlWriter writer);
    }
}
