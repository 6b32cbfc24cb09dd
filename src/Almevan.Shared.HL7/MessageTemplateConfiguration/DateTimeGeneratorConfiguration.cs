using System.Xml;

namespace Almevan.Shared.HL7.MessageTemplateConfiguration
{
    /// <summary>
    /// How the values of date, time and date-time elements of a message template are generated.
    /// </summary>
    public class DateTimeGeneratorConfiguration
    {
        public DateTimeGeneratorConfiguration()
        {
            GeneratorType = DateTimeGeneratorType.RandomValue;
            DateTimeFormat = "yyyyMMddHHmmss";
            DateFormat = "yyyyMMdd";
            TimeFormat = "HHmmss";
        }

        public DateTimeGeneratorType GeneratorType { get; set; }

        /// <summary>
        /// Format (.NET custom format) of the date-time values.
        /// </summary>
        public string DateTimeFormat { get; set; }

        /// <summary>
        /// Format (.NET custom format) of the date values.
        /// </summary>
        public string DateFormat { get; set; }

        /// <summary>
        /// Format (.NET custom format) of the time values.
        /// </summary>
        public string TimeFormat { get; set; }

        /// <summary>
        /// Writes the configuration as attributes of the current element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("GeneratorType", GeneratorType.ToString());
            writer.WriteAttributeString("DateTimeFormat", DateTimeFormat ?? string.Empty);
            writer.WriteAttributeString("DateFormat", DateFormat ?? string.Empty);
            writer.WriteAttributeString("TimeFormat", TimeFormat ?? string.Empty);
        }
    }
}
