/*
 * Describes one filter pattern entry: an on/off flag, a pattern string and a case-sensitivity
 * flag. It copies and XML-serializes itself the same way as the other shared settings classes. It
 * reports the generator names found in its pattern through Generator.ExtractGeneratorNames.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class VariableFilterPatternEntry : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";

        public const string XML_ATTRIBUTE_PATTERN = "Pattern";

        public const string XML_ATTRIBUTE_CASE_SENSITIVE = "CaseSensitive";

        public VariableFilterPatternEntry()
        {
        }

        public VariableFilterPatternEntry(VariableFilterPatternEntry copy)
        {
            CopyProperties(copy);
        }

        public bool Enabled { get; set; }

        public string Pattern { get; set; }

        public bool CaseSensitive { get; set; }

        public List<string> GetReferencedGeneratorNames()
        {
            List<string> generatorNames = new List<string>();
            // A null or empty pattern returns an empty list without calling the extractor.
            if (!string.IsNullOrEmpty(Pattern))
            {
                generatorNames.AddRange(Generator.ExtractGeneratorNames(Pattern));
            }
            return generatorNames;
        }

        private void CopyProperties(VariableFilterPatternEntry copy)
        {
            if (copy != null)
            {
                Enabled = copy.Enabled;
                Pattern = copy.Pattern;
                CaseSensitive = copy.CaseSensitive;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Parsing is handed to GeneratorReaderUtil; the result's three values overwrite this
            // instance's only when the reader sits on an element.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                VariableFilterPatternEntry variableFilterPatternEntry = GeneratorReaderUtil.ReadVariableFilterPatternEntry(reader);
                CopyProperties(variableFilterPatternEntry);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Enabled is always written, as the text of bool.ToString, for example True or False.
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PATTERN, Pattern);
            // CaseSensitive is omitted when false, so only a true value appears in the output.
            if (CaseSensitive)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CASE_SENSITIVE, CaseSensitive.ToString());
            }
        }

        #endregion IXmlSerializable Members
    }
}
