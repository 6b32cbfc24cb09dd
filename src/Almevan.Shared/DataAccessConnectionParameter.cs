/*
 * Represents one named connection parameter with a value and flags for being required and holding
 * sensitive data, and serializes it as XML attributes. Reading parses through DataAccessReaderUtil
 * and copies the fields in. Copying makes an independent object with the same four values.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class DataAccessConnectionParameter : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_VALUE = "Value";
        public const string XML_ATTRIBUTE_IS_REQUIRED = "IsRequired";
        public const string XML_ATTRIBUTE_CONTAINS_SENSIBLE_INFORMATION = "ContainsSensibleInformation";

        public DataAccessConnectionParameter() { }
        /// <summary>
        /// Produces a required, non-sensitive parameter whose Value is null.
        /// </summary>
        public DataAccessConnectionParameter(string name) : this(name, null) { }
        /// <summary>
        /// Because of the defaults, new DataAccessConnectionParameter("x", "y") is required and not
        /// sensitive.
        /// </summary>
        public DataAccessConnectionParameter(string name, string value, bool isRequired = true, bool containsSensibleInformation = false)
        {
            Name = name;
            Value = value;
            IsRequired = isRequired;
            ContainsSensibleInformation = containsSensibleInformation;
        }
        public DataAccessConnectionParameter(DataAccessConnectionParameter copy)
        {
            CopyProperties(copy);
        }

        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsRequired { get; set; }
        public bool ContainsSensibleInformation { get; set; }

        /// <summary>
        /// A null copy leaves every property at its default, null or false.
        /// </summary>
        private void CopyProperties(DataAccessConnectionParameter copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Value = copy.Value;
                IsRequired = copy.IsRequired;
                ContainsSensibleInformation = copy.ContainsSensibleInformation;
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var copy = DataAccessReaderUtil.ReadDataAccessConnectionParameter(reader);
                CopyProperties(copy);
            }
        }
        public void WriteXml(XmlWriter writer)
        {
            // All four attributes are always written. Unlike DataAccessConnectionArgument, Value
            // is included even when ContainsSensibleInformation is true, and the flags appear as
            // "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
            writer.WriteAttributeString(XML_ATTRIBUTE_IS_REQUIRED, IsRequired.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_CONTAINS_SENSIBLE_INFORMATION, ContainsSensibleInformation.ToString());
        }
    }
}
