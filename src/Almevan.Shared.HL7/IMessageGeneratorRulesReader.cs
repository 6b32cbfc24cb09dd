/*
 * Contract for reading MessageGeneratorRules and its FieldGenerator and DataTypeGenerator entries
 * from an XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public interface IMessageGeneratorRulesReader
    {
        MessageGeneratorRules ReadMessageGeneratorRules(XmlReader reader);
        FieldGenerator ReadFieldGenerator(XmlReader reader);
        DataTypeGenerator ReadDataTypeGenerator(XmlReader reader);
    }
}
