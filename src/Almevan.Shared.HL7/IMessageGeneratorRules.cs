/*
 * Rule set holding a list of field generators and a list of data-type generators, serializable as
 * XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public interface IMessageGeneratorRules : IXmlSerializable
    {
        IList<IFieldGenerator> Fields { get; set; }
        IList<IDataTypeGenerator> DataTypes { get; set; }
    }
}
