/*
 * Holds one find-and-replace pair as two strings and round-trips it through XML attributes.
 * Reading hands parsing to GeneratorReaderUtil and copies the parsed values into the current
 * instance. Writing emits a fixed version attribute followed by both strings.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class GeneratorPreprocessor : IXmlSerializable
    {
        /// <summary>
        /// Written as the Version attribute on every WriteXml call; ReadXml does not store a
        /// version, so the written one never depends on what was read.
        /// </summary>
        public const string VERSION = "3.6";

        public const string XML_ATTRIBUTE_VERSION = "Version";

        public const string XML_ATTRIBUTE_FIND_WHAT = "FindWhat";
        public const string XML_ATTRIBUTE_REPLACE_BY = "ReplaceBy";

        public GeneratorPreprocessor()
        {
            ReplaceBy = string.Empty;
        }

        /// <summary>
        /// A null copy leaves both properties null, unlike the parameterless constructor, which
        /// starts ReplaceBy as an empty string.
        /// </summary>
        public GeneratorPreprocessor(GeneratorPreprocessor copy)
        {
            CopyProperties(copy);
        }

        public string FindWhat { get; set; }

        public string ReplaceBy { get; set; }

        private void CopyProperties(GeneratorPreprocessor copy)
        {
            if (copy != null)
            {
                FindWhat = copy.FindWhat;
                ReplaceBy = copy.ReplaceBy;
            }
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // Non-element content leaves the instance unchanged; otherwise the parsed values
            // overwrite this object's own, so the object keeps its identity.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                GeneratorPreprocessor generatorPreprocessor = GeneratorReaderUtil.ReadGeneratorPreprocessor(reader);
                CopyProperties(generatorPreprocessor);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_FIND_WHAT, FindWhat);
            writer.WriteAttributeString(XML_ATTRIBUTE_REPLACE_BY, ReplaceBy);
        }

        #endregion IXmlSerializable Members
    }
}
