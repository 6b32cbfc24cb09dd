/*
 * Pairs an environment id with the value used for that environment, and writes both as the
 * attributes "EnvironmentId" and "Value" of the current element. The copy constructor makes a
 * separate instance holding the same two strings.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Entity
{
    public class EnvironmentValue : IXmlSerializable
    {
        #region "Constants"

        private const string XML_ATTRIBUTE_ENVIRONMENT_ID = "EnvironmentId";
        private const string XML_ATTRIBUTE_VALUE = "Value";

        #endregion

        #region "Properties"

        public string EnvironmentId { get; set; }
        public string Value { get; set; }

        #endregion

        #region Constructors

        public EnvironmentValue()
        {
        }

        /// <summary>
        /// The source is dereferenced without a check, so it must not be null.
        /// </summary>
        public EnvironmentValue(EnvironmentValue copy)
        {
            EnvironmentId = copy.EnvironmentId;
            Value = copy.Value;
        }

        #endregion

        #region Public Methods

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ENVIRONMENT_ID, EnvironmentId);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE, Value);
        }

        #endregion
    }
}
