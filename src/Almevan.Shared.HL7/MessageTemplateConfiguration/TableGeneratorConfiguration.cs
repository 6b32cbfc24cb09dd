using System.Xml;

namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    /// <summary>
    /// How the values of elements bound to a table are generated in a message template.
    /// </summary>
    public class TableGeneratorConfiguration
    {
        public TableGeneratorConfiguration()
        {
            GeneratorType = TableGeneratorType.RandomValue;
        }

        public TableGeneratorType GeneratorType { get; set; }

        /// <summary>
        /// Writes the configuration as attributes of the current element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("GeneratorType", GeneratorType.ToString());
        }
    }
}
