using System.Xml;

namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    /// <summary>
    /// How the values of string elements of a message template are generated.
    /// </summary>
    public class StringGeneratorConfiguration
    {
        public StringGeneratorConfiguration()
        {
            GeneratorType = StringGeneratorType.ElementName;
        }

        public StringGeneratorType GeneratorType { get; set; }

        /// <summary>
        /// Whether the values of optional elements are enclosed in square brackets.
        /// </summary>
        public bool EncloseOptionalValueWithSquareBrackets { get; set; }

        /// <summary>
        /// Writes the configuration as attributes of the current element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("GeneratorType", GeneratorType.ToString());
            writer.WriteAttributeString("EncloseOptionalValueWithSquareBrackets", EncloseOptionalValueWithSquareBrackets.ToString());
        }
    }
}
