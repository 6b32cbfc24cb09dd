/*
 * Rule tying a Generator to a data type and an optional component, with its own XML serialization.
 */
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public interface IDataTypeGenerator : IXmlSerializable
    {
        bool Enabled { get; set; }
        string DataType { get; set; }
        int? Component { get; set; }
        Generator Generator { get; set; }
    }
}
