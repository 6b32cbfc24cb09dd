/*
 * Contract for reading a FieldCreatorConfiguration from XML, with its nested attribute-index and
 * default-value sections each read by its own method over the same XmlReader.
 */
using System.Xml;

namespace Almevan.Shared.HL7
{
    public interface IFieldCreatorConfigurationReader
    {
        FieldCreatorConfiguration ReadFieldCreatorConfiguration(XmlReader reader);
        FieldCreatorConfiguration.AttributeIndexesConfiguration ReadAttributeIndexesConfiguration(XmlReader reader);
        FieldCreatorConfiguration.DefaultValuesConfiguration ReadDefaultValuesConfiguration(XmlReader reader);
    }
}
