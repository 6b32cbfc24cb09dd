/*
 * Holds the sample messages recorded for one trigger event and serializes them as an element with
 * a TriggerEvent attribute and one Sample child per entry. SampleMessageManager creates these
 * groups either with the trigger-event constructor or with the parameterless one followed by
 * ReadXml, which sets TriggerEvent from the attribute.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class SampleMessages : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_TRIGGER_EVENT = "TriggerEvent";
        public const string XML_ELEMENT_SAMPLE = "Sample";

        private List<SampleMessage> _samples;

        public SampleMessages() : this(null)
        {
        }

        public SampleMessages(string triggerEvent)
        {
            TriggerEvent = triggerEvent;
        }

        public string TriggerEvent { get; set; }

        public List<SampleMessage> Samples
        {
            // The list is created lazily. ContainsSample tests the backing field, so checking for
            // samples does not allocate an empty list.
            get { return _samples ?? (_samples = new List<SampleMessage>()); }
            set { _samples = value; }
        }

        public bool ContainsSample => _samples != null && Samples.Count > 0;

        public void AddSample(string sample, string description)
        {
            Samples.Add(new SampleMessage(sample, description));
        }

        public XmlSchema GetSchema()
        {
            return null; // No schema -> not recommended
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmpty = reader.IsEmptyElement;

                // Read while the reader is still on the start tag. If the attribute is missing,
                // TriggerEvent stays null, and the manager discards such a group.
                TriggerEvent = reader[XML_ATTRIBUTE_TRIGGER_EVENT];

                reader.ReadStartElement();

                if (!isEmpty)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SAMPLE)
                        {
                            SampleMessage sample = new SampleMessage();
                            // SampleMessage.ReadXml consumes the whole Sample element, so the loop
                            // resumes at the next sibling. Entries are appended to any samples
                            // already present.
                            sample.ReadXml(reader);
                            Samples.Add(sample);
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
            writer.WriteAttributeString(XML_ATTRIBUTE_TRIGGER_EVENT, TriggerEvent);

            if (ContainsSample)
            {
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_SAMPLE, Samples);
            }
        }
    }
}
