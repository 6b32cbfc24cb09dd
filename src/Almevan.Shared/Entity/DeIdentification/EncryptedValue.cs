/*
 * Wraps a plain-text Value that appears in XML only in encrypted form. WriteXml asks the
 * encryption service for a new IV, encrypts Value with it, and writes both as CDATA child elements
 * named "iv" and "value". ReadXml gathers those two children in any order and decrypts them back
 * into Value. Each instance builds its own AES256Encryption in the parameterless constructor, and
 * the string constructor chains to it.
 */
using Almevan.Shared.Util;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared.Entity.DeIdentification
{
    public class EncryptedValue : IXmlSerializable
    {
        #region "Constants"

        private const string XML_ELEMENT_IV = "iv";
        private const string XML_ELEMENT_VALUE = "value";

        #endregion

        #region "Member Variables"

        private readonly IEncryptionService _encryptionService;

        #endregion

        #region "Constructor"

        public EncryptedValue()
        {
            _encryptionService = new AES256Encryption();
        }

        public EncryptedValue(string value)
            : this()
        {
            Value = value;
        }

        #endregion

        #region "Properties"

        public string Value { get; set; }

        #endregion

        #region "Public Methods"

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if(reader.MoveToContent() == XmlNodeType.Element)
            {
                //were we empty when we *started*?  If so, nothing else to read
                var isEmpty = reader.IsEmptyElement;

                //move to the next node so we can read our properties
                reader.ReadStartElement();

                if(!isEmpty)
                {
                    // A missing iv or value child leaves its string empty, and those empty strings
                    // are still passed to DecryptData.
                    string iv = string.Empty, value = string.Empty;

                    // MoveToContent skips whitespace. The loop stops at the wrapper's end tag,
                    // which ReadEndElement then consumes.
                    while(reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if(reader.LocalName == XML_ELEMENT_IV)
                        {
                            iv = reader.ReadElementContentAsString();
                        }
                        else if(reader.LocalName == XML_ELEMENT_VALUE)
                        {
                            value = reader.ReadElementContentAsString();
                        }
                        else
                        {
                            // Unknown children are skipped whole, so the reader keeps moving and
                            // the loop cannot stall on them.
                            reader.Skip();
                        }
                    }

                    Value = _encryptionService.DecryptData(value, iv);

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // The IV is written beside the ciphertext because ReadXml needs the same IV to decrypt
            // it.
            var iv = _encryptionService.GenerateIV();
            var encryptedValue = _encryptionService.EncryptData(Value, iv);

            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_IV, iv);
            XmlUtil.WriteCDATAElement(writer, XML_ELEMENT_VALUE, encryptedValue);
        }

        #endregion
    }
}
