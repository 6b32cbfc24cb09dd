/*
 * Holds a list of message type names and reads or writes it as XML children of the form
 * <MessageType Name="..."/>. The list is created on first access to MessageTypes, and
 * ContainsMessageType checks the backing field so that asking never allocates it. The copy
 * constructor duplicates each name from another instance. WriteXml emits only the child elements
 * and leaves the enclosing element to the caller, while ReadXml consumes the enclosing element
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Specification
{
    public class MessageFlow : IXmlSerializable
    {
        #region Constructors

        public MessageFlow()
        {
        }

        public MessageFlow(MessageFlow copy) => CopyProperties(copy);

        #endregion

        #region Properties

        public List<string> MessageTypes
        {
            get
            {
                if (_messageTypes == null)
                    _messageTypes = new List<string>();

                return _messageTypes;
            }
            set => _messageTypes = value;
        }

        public bool ContainsMessageType => _messageTypes != null && _messageTypes.Count > 0;

        #endregion

        #region Methods

        private void CopyProperties(MessageFlow copy)
        {
            // A null source, or one with no names, leaves this list untouched and unallocated.
            if (copy != null && copy.ContainsMessageType)
                MessageTypes.AddRange(copy.MessageTypes.Select(entry => string.Copy(entry)));
        }

        #endregion

        #region Fields

        public const string XML_ELEMENT_MESSAGE_TYPE = "MessageType";
        public const string XML_ATTRIBUTE_MESSAGE_TYPE_NAME = "Name";
        private List<string> _messageTypes;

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
                // Captured before ReadStartElement moves past the start tag. A self-closing
                // wrapper has no end tag, so ReadEndElement must not be called for it.
                var isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Each MessageType child is expected without content, matching what WriteXml
                    // writes.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                        if (reader.Name == XML_ELEMENT_MESSAGE_TYPE)
                        {
                            var name = reader.GetAttributeValues().GetAndRemoveAttributeValue(
                                XML_ATTRIBUTE_MESSAGE_TYPE_NAME);

                            // A missing or empty Name attribute is dropped rather than stored as a
                            // blank entry.
                            if (!string.IsNullOrEmpty(name))
                                MessageTypes.Add(name);

                            reader.ReadStartElement();
                        }
                        else
                        {
                            // Unrecognised child elements are skipped whole, including their
                            // content.
                            reader.Skip();
                        }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            foreach (var messageType in MessageTypes)
            {
                writer.WriteStartElement(XML_ELEMENT_MESSAGE_TYPE);
                writer.WriteAttributeString(XML_ATTRIBUTE_MESSAGE_TYPE_NAME, messageType);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
