/*
 * Keeps groups of sample messages in a dictionary keyed by each group's trigger event, and
 * serializes those groups as XML. AddSampleMessage renders an HL7 message to text with
 * HL7MessageWriter and files it under the message's MsgStructID, creating the group the first time
 * that key appears. Lookups go through ContainsTriggerEvent, so a missing or empty key returns
 * false or null instead of throwing. ReadXml rebuilds groups from SampleMessages child elements,
 * and WriteXml writes the dictionary values back in that same form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class SampleMessageManager : IXmlSerializable
    {
        public const string XML_ELEMENT_SAMPLE_MESSAGES = "SampleMessages";

        private Dictionary<string, SampleMessages> _sampleMessages;

        public Dictionary<string, SampleMessages> SampleMessages
        {
            // The dictionary is created on first access, so callers never get null.
            // ContainsSampleMessage tests the backing field instead, so a plain check does not
            // allocate.
            get { return _sampleMessages ?? (_sampleMessages = new Dictionary<string, SampleMessages>()); }
            set { _sampleMessages = value; }
        }

        public bool ContainsSampleMessage => _sampleMessages != null && SampleMessages.Count > 0;

        public bool ContainsTriggerEvent(string triggerEvent)
        {
            // The empty-string test runs first because Dictionary.ContainsKey throws
            // ArgumentNullException on a null key.
            return !string.IsNullOrEmpty(triggerEvent) && ContainsSampleMessage && SampleMessages.ContainsKey(triggerEvent);
        }

        public SampleMessages GetSampleMessages(string triggerEvent)
        {
            if (!ContainsTriggerEvent(triggerEvent))
            {
                return null;
            }

            return SampleMessages[triggerEvent];
        }

        public void AddSampleMessage(Message.Message message, string description)
        {
            if (message == null || !message.IsMessageTypePresent)
            {
                return;
            }

            // A new group takes MsgStructID as its TriggerEvent, matching its key, so after a
            // write and a read it is filed under the same key again.
            if (!SampleMessages.ContainsKey(message.MsgStructID))
            {
                SampleMessages.Add(message.MsgStructID, new SampleMessages(message.MsgStructID));
            }

            SampleMessages[message.MsgStructID].AddSample(HL7MessageWriter.WriteHL7Message(message), description);
        }

        public XmlSchema GetSchema()
        {
            return null; // No schema -> not recommended
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SAMPLE_MESSAGES)
                        {
                            SampleMessages sampleMessages = new SampleMessages();
                            sampleMessages.ReadXml(reader);

                            // Groups without a TriggerEvent attribute are dropped. A repeated
                            // trigger event makes Dictionary.Add throw ArgumentException. Groups
                            // read here are added to existing entries and do not replace them.
                            if (!string.IsNullOrEmpty(sampleMessages.TriggerEvent))
                            {
                                SampleMessages.Add(sampleMessages.TriggerEvent, sampleMessages);
                            }
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            if (ContainsSampleMessage)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_SAMPLE_MESSAGES, SampleMessages.Values.ToList());
            }
        }
    }
}
