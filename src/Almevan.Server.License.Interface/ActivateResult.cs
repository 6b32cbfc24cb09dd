/*
 * Carries the license key returned by an activation as a single LicenseKey attribute, and reads it
 * back while ignoring any child elements.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server.License.Interface
{
    public class ActivateResult : CallResult, IXmlSerializable
    {
        #region Constructor

        public ActivateResult()
        {
        }

        public ActivateResult(string licenseKey) : base()
        {
            LicenseKey = licenseKey;
        }

        #endregion

        #region Constants

        public const string XML_ATTRIBUTE_LICENSE_KEY = "LicenseKey";

        #endregion

        #region Properties

        public string LicenseKey { get; set; }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                // Attributes are read while the reader still sits on the start tag, because after
                // ReadStartElement they are out of reach. A missing attribute gives null.
                LicenseKey = reader[XML_ATTRIBUTE_LICENSE_KEY];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    // Child elements carry nothing for this type and are skipped until the end
                    // tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes only the attribute, so the caller opens and closes the enclosing element.
            writer.WriteAttributeString(XML_ATTRIBUTE_LICENSE_KEY, LicenseKey);
        }

        #endregion
    }
}
