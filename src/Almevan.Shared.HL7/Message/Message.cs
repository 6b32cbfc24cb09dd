/*
 * Holds one parsed HL7 message as an ordered list of segments and answers questions about it. The
 * header segment is found once by a resource-supplied name and cached; the header properties
 * (version, sender, receiver, type, event, control id, delimiters) all read fields of that cached
 * segment and fall back to resource defaults for delimiters. Lookup methods locate segments,
 * fields, components and subcomponents by name and 1-based positions, or find the elements of this
 * message that match elements of another message by their serialized text. GetSegment keeps its
 * last result keyed by its arguments, and Update and AddSegment drop that cache. Static factories
 * parse text through HL7MessageReader and can pass each message through HL7MessageValidator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Message
{
    /// <summary>
    /// Implements IMessage through GetMessageObject, GetMessagePointer and IMessageEquals, and
    /// IDisposable through Dispose.
    /// </summary>
    public class Message : IDisposable, IMessage
    {
        /// <summary>
        /// Header segment name, read from resources on first use and then shared by every instance
        /// for the life of the process.
        /// </summary>
        private static string _nameFirstSegment = null;
        /// <summary>
        /// Cached header segment, filled on the first MSHSegment read; Update sets it back to null
        /// so the next read searches the new segment list.
        /// </summary>
        private Segment _mshSegment = null;
        /// <summary>
        /// Result of the most recent GetSegment search, served again when the same name and key
        /// come in; AddSegment and Update set it to null so added or replaced segments are seen.
        /// </summary>
        private List<Segment> _lastGetSegment = null;
        /// <summary>
        /// Describes the start index, repeat flag and avoided names of the cached search; the
        /// segment name is checked separately against the first cached segment's name.
        /// </summary>
        private string _lastGetSegmentKey = null;

        /// <summary>
        /// Leaves Segments null; the readers below that iterate Segments check for null first and
        /// treat it as an empty message.
        /// </summary>
        public Message() { }

        /// <summary>
        /// Starts with an empty segment list, so AddSegment and the lookups work at once;
        /// SpecificationId stays null.
        /// </summary>
        public Message(string endOfLineDelimiter)
        {
            EndOfLineDelimiter = endOfLineDelimiter;
            Segments = new List<Segment>();
        }

        /// <summary>
        /// Builds a new list holding a new Segment made from each source segment, so the list
        /// object is not shared with the source; a null copy or a copy whose Segments is null
        /// leaves Segments null. MessagePointer, OpenSourceEntry and the lookup caches are not
        /// carried over.
        /// </summary>
        public Message(Message copy)
        {
            if (copy != null)
            {
                SpecificationId = copy.SpecificationId;
                EndOfLineDelimiter = copy.EndOfLineDelimiter;
                if (copy.Segments != null)
                {
                    if (copy.Segments.Count > 0)
                        Segments = copy.Segments.Select(s => new Segment(s)).ToList();
                    else
                        Segments = new List<Segment>();
                }
            }
        }
        public OpenSaveEntry OpenSourceEntry { get; set; }
        /// <summary>
        /// IMessageEquals treats two messages holding the same non-null pointer as equal.
        /// </summary>
        public MessagePointer MessagePointer { get; set; }
        /// <summary>
        /// CreateAndValidateMessagesFromString uses this as the key into the specification
        /// dictionary.
        /// </summary>
        public string SpecificationId { get; set; }
        /// <summary>
        /// An empty or null value makes GetSpecifiedEOLDelimiterOrDefault fall back to
        /// HL7Delimiter.Segment.
        /// </summary>
        public string EndOfLineDelimiter { get; set; }
        /// <summary>
        /// Order matters: GetSegment, GetField and GetSegmentRepetition all work from list
        /// positions, and Compare compares segments pairwise by index.
        /// </summary>
        public List<Segment> Segments { get; set; }

        /// <summary>
        /// Loaded lazily so the resource lookup happens only once per process rather than on each
        /// header read.
        /// </summary>
        public static string NameFirstSegment
        {
            get
            {
                if (_nameFirstSegment == null)
                    _nameFirstSegment = ResourceUtil.GetResource(Resource.ResourceManager, "namMessageHeaderSegmentName");
                return _nameFirstSegment;
            }
        }

        /// <summary>
        /// Uses a non-repeating GetSegment from index 0, so the first header in the list wins. When
        /// no header exists, an empty Segment is cached instead, so field reads on it return no
        /// fields rather than failing on null. Only Update resets the cache, so a header added
        /// later through AddSegment is not picked up once the empty placeholder has been cached.
        /// </summary>
        public Segment MSHSegment
        {
            get
            {
                if (_mshSegment == null)
                {
                    List<Segment> msh = GetSegment(NameFirstSegment, false);
                    if (msh != null && msh.Count > 0)
                        _mshSegment = msh[0];
                    else
                        _mshSegment = new Segment();
                }

                return _mshSegment;
            }
        }

        /// <summary>
        /// Same value as MsgStructID, so it follows the fallbacks described there.
        /// </summary>
        public string Name
        {
            get { return MsgStructID; }
        }

        /// <summary>
        /// Reads MSH-12. When the field holds raw text, the text is split on the component
        /// delimiter and the first piece is kept, e.g. "2.5^XYZ" with encoding characters
        /// "^~\&amp;" gives "2.5". When the raw value is empty but components were parsed, the
        /// first component's value is used. Returns an empty string when the field is missing or
        /// all of these are empty.
        /// </summary>
        public string Version
        {
            get
            {
                string result = string.Empty;
                List<Field> versionFields = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH12VersionID);
                if (versionFields != null && versionFields.Count > 0)
                {
                    if (!string.IsNullOrEmpty(versionFields[0].Value))
                    {
                        // CharacterEncoding already falls back to the combined resource defaults,
                        // so the second branch is reached only when that combined default is empty
                        // as well.
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        result = versionFields[0].Value.Split(separator)[0];
                    }
                    else if (versionFields[0].Components != null && versionFields[0].Components.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(versionFields[0].Components[0].Value))
                            result = versionFields[0].Components[0].Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Reads MSH-3 with the same raw-text-then-components rule as Version, plus one more step:
        /// when the first component is empty, the second is tried, e.g. components "" and "APP"
        /// give "APP".
        /// </summary>
        public string SendingApplication
        {
            get
            {
                string result = string.Empty;
                List<Field> sendingApplicationField = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH3SendingApplication);
                if (sendingApplicationField != null && sendingApplicationField.Count > 0)
                {
                    if (!string.IsNullOrEmpty(sendingApplicationField[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        result = sendingApplicationField[0].Value.Split(separator)[0];
                    }
                    else if (sendingApplicationField[0].Components != null && sendingApplicationField[0].Components.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(sendingApplicationField[0].Components[0].Value))
                            result = sendingApplicationField[0].Components[0].Value;
                        else if (sendingApplicationField[0].Components.Count > 1 && !string.IsNullOrEmpty(sendingApplicationField[0].Components[1].Value))
                            result = sendingApplicationField[0].Components[1].Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Same three-step rule as SendingApplication, applied to MSH-4.
        /// </summary>
        public string SendingFacility
        {
            get
            {
                string result = string.Empty;
                List<Field> sendingFacilityField = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH4SendingFacility);
                if (sendingFacilityField != null && sendingFacilityField.Count > 0)
                {
                    if (!string.IsNullOrEmpty(sendingFacilityField[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        result = sendingFacilityField[0].Value.Split(separator)[0];
                    }
                    else if (sendingFacilityField[0].Components != null && sendingFacilityField[0].Components.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(sendingFacilityField[0].Components[0].Value))
                            result = sendingFacilityField[0].Components[0].Value;
                        else if (sendingFacilityField[0].Components.Count > 1 && !string.IsNullOrEmpty(sendingFacilityField[0].Components[1].Value))
                            result = sendingFacilityField[0].Components[1].Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Same three-step rule as SendingApplication, applied to MSH-5.
        /// </summary>
        public string ReceivingApplication
        {
            get
            {
                string result = string.Empty;
                List<Field> receivingAppField = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH5ReceivingApplication);
                if (receivingAppField != null && receivingAppField.Count > 0)
                {
                    if (!string.IsNullOrEmpty(receivingAppField[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        result = receivingAppField[0].Value.Split(separator)[0];
                    }
                    else if (receivingAppField[0].Components != null && receivingAppField[0].Components.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(receivingAppField[0].Components[0].Value))
                            result = receivingAppField[0].Components[0].Value;
                        else if (receivingAppField[0].Components.Count > 1 && !string.IsNullOrEmpty(receivingAppField[0].Components[1].Value))
                            result = receivingAppField[0].Components[1].Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Same three-step rule as SendingApplication, applied to MSH-6.
        /// </summary>
        public string ReceivingFacility
        {
            get
            {
                string result = string.Empty;
                List<Field> receivingFacilityField = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH6ReceivingFacility);
                if (receivingFacilityField != null && receivingFacilityField.Count > 0)
                {
                    if (!string.IsNullOrEmpty(receivingFacilityField[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        result = receivingFacilityField[0].Value.Split(separator)[0];
                    }
                    else if (receivingFacilityField[0].Components != null && receivingFacilityField[0].Components.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(receivingFacilityField[0].Components[0].Value))
                            result = receivingFacilityField[0].Components[0].Value;
                        else if (receivingFacilityField[0].Components.Count > 1 && !string.IsNullOrEmpty(receivingFacilityField[0].Components[1].Value))
                            result = receivingFacilityField[0].Components[1].Value;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// True as soon as MSH-9 exists at least once, even if its value and components are empty.
        /// </summary>
        public bool IsMessageTypePresent
        {
            get
            {
                List<Field> msgType = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH9MessageType);
                return msgType != null && msgType.Count > 0;
            }
        }

        /// <summary>
        /// Prefers type and event joined by an underscore, e.g. "ADT" and "A01" give "ADT_A01";
        /// only a type gives "ADT", only an event gives the event. Because EventType returns the
        /// first segment's name when MSH-9 is absent, a message without MSH-9 but with segments
        /// yields that segment name here.
        /// </summary>
        public string MsgStructID
        {
            get
            {
                string msgType = MessageType;
                string eventType = EventType;
                if (!string.IsNullOrEmpty(msgType) || !string.IsNullOrEmpty(eventType))
                {
                    if (!string.IsNullOrEmpty(msgType))
                    {
                        if (string.IsNullOrEmpty(eventType))
                            return msgType;
                        else
                            return string.Format("{0}_{1}", msgType, eventType);
                    }
                    else
                        return eventType;
                }

                // Reached only when both type and event are empty; takes the third piece of MSH-9,
                // e.g. raw "^^ORU_R01" splits into "", "", "ORU_R01" and returns "ORU_R01". With
                // only parsed components, the third component is used.
                List<Field> msgStructField = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH9MessageType);
                if (msgStructField != null && msgStructField.Count > 0)
                {
                    if (!string.IsNullOrEmpty(msgStructField[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        string[] values = msgStructField[0].Value.Split(separator);
                        if (values.Length > 2)
                            return values[2];
                    }
                    else if (msgStructField[0].Components != null && msgStructField[0].Components.Count > 2 && !string.IsNullOrEmpty(msgStructField[0].Components[2].Value))
                    {
                        return msgStructField[0].Components[2].Value;
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// First piece of MSH-9: the raw text split on the component delimiter, or else the first
        /// parsed component when the field has children.
        /// </summary>
        public string MessageType
        {
            get
            {
                List<Field> field9 = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH9MessageType);
                if (field9 != null && field9.Count > 0)
                {
                    if (!string.IsNullOrEmpty(field9[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        return field9[0].Value.Split(separator)[0];
                    }
                    else if (field9[0].HasChildren && !string.IsNullOrEmpty(field9[0].Components[0].Value))
                        return field9[0].Components[0].Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Second piece of MSH-9, from the raw text split or from the second parsed component. When
        /// MSH-9 is absent altogether and the message has segments, the name of the first segment
        /// is returned instead.
        /// </summary>
        public string EventType
        {
            get
            {
                List<Field> field9 = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH9MessageType);
                if (field9 != null && field9.Count > 0)
                {
                    if (!string.IsNullOrEmpty(field9[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding[0] : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter")[0];
                        string[] values = field9[0].Value.Split(separator);
                        if (values.Length > 1)
                            return values[1];
                    }
                    else if (field9[0].Components != null && field9[0].Components.Count > 1 && !string.IsNullOrEmpty(field9[0].Components[1].Value))
                        return field9[0].Components[1].Value;
                }
                else if (Segments != null && Segments.Count > 0)
                    return Segments[0].Name;

                return string.Empty;
            }
        }
        /// <summary>
        /// Unlike MsgStructID, reads only the parsed third component through GetComponent(3) and
        /// never splits the raw text; it returns null, not an empty string, when the field or
        /// component is missing.
        /// </summary>
        public string MessageStructure
        {
            get
            {
                var field9 = MSHSegment.GetFirstFieldById((int)HL7MessageHeaderSegmentPosition.MSH9MessageType);
                if (field9 != null)
                {
                    var component = field9.GetComponent(3);
                    if (component == null)
                        return null;
                    return component.Value;
                }
                return null;
            }
        }
        /// <summary>
        /// Raw MSH-1 text when present, otherwise the resource default field delimiter.
        /// </summary>
        public string FieldDelimiter
        {
            get
            {
                List<Field> field1 = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH1FieldSeparator);
                if (field1 != null && field1.Count > 0 && !string.IsNullOrEmpty(field1[0].Value))
                    return field1[0].Value;
                else
                    return ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultFieldDelimiter");
            }
        }
        /// <summary>
        /// Raw MSH-2 text when present, otherwise the four resource defaults concatenated in the
        /// order component, repeat, escape, subcomponent. The delimiter properties below read
        /// characters 0 to 3 of this string, so the order must stay as built here.
        /// </summary>
        public string CharacterEncoding
        {
            get
            {
                List<Field> field2 = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH2EncodingChars);
                if (field2 != null && field2.Count > 0 && !string.IsNullOrEmpty(field2[0].Value))
                    return field2[0].Value;
                else
                {
                    string component = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter");
                    string repeat = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultRepeatDelimiter");
                    string escape = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultEscapeDelimiter");
                    string subComponent = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultSubComponentDelimiter");
                    return string.Format("{0}{1}{2}{3}", component, repeat, escape, subComponent);
                }
            }
        }
        /// <summary>
        /// Builds a new list on each call holding the field, component, repeat and subcomponent
        /// delimiters, leaving out the escape character; each of these four delimiters must be
        /// non-empty, since character 0 is read from each.
        /// </summary>
        public List<char> NonEscapeCharacters
        {
            get
            {
                return new List<char>() { FieldDelimiter[0], ComponentDelimiter[0], RepeatDelimiter[0], SubComponentDelimiter[0] };
            }
        }

        /// <summary>
        /// Character 0 of the encoding characters, e.g. "^" from "^~\&amp;".
        /// </summary>
        public string ComponentDelimiter
        {
            get
            {
                string encoding = CharacterEncoding;
                if (!string.IsNullOrEmpty(encoding) && encoding.Length > 0)
                    return encoding[0].ToString();

                return ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter");
            }
        }

        /// <summary>
        /// Character 1 of the encoding characters, e.g. "~" from "^~\&amp;"; a shorter MSH-2 such
        /// as "^" makes this fall back to the resource default.
        /// </summary>
        public string RepeatDelimiter
        {
            get
            {
                string encoding = CharacterEncoding;
                if (!string.IsNullOrEmpty(encoding) && encoding.Length > 1)
                    return encoding[1].ToString();

                return ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultRepeatDelimiter");
            }
        }

        /// <summary>
        /// Character 2 of the encoding characters, e.g. "\" from "^~\&amp;"; an MSH-2 of fewer than
        /// three characters falls back to the resource default.
        /// </summary>
        public string EscapeDelimiter
        {
            get
            {
                string encoding = CharacterEncoding;
                if (!string.IsNullOrEmpty(encoding) && encoding.Length > 2)
                    return encoding[2].ToString();

                return ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultEscapeDelimiter");
            }
        }

        /// <summary>
        /// Character 3 of the encoding characters, e.g. "&amp;" from "^~\&amp;"; an MSH-2 of fewer
        /// than four characters falls back to the resource default.
        /// </summary>
        public string SubComponentDelimiter
        {
            get
            {
                string encoding = CharacterEncoding;
                if (!string.IsNullOrEmpty(encoding) && encoding.Length > 3)
                    return encoding[3].ToString();

                return ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultSubComponentDelimiter");
            }
        }

        /// <summary>
        /// First piece of MSH-11, by the same raw-split or first-component rule as MessageType.
        /// </summary>
        public string ProcessingID
        {
            get
            {
                List<Field> type = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH11ProcessingID);
                if (type != null && type.Count > 0)
                {
                    if (!string.IsNullOrEmpty(type[0].Value))
                    {
                        // Here the fallback separator is the literal '^' rather than the resource
                        // default used by the other header properties.
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding.ToCharArray().ElementAt(0) : '^';
                        return type[0].Value.Split(separator)[0];
                    }
                    else if (type[0].Components != null && type[0].Components.Count > 0 && !string.IsNullOrEmpty(type[0].Components[0].Value))
                        return type[0].Components[0].Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// First piece of MSH-10, split the same way as ProcessingID with the same literal '^'
        /// fallback.
        /// </summary>
        public string MessageControlID
        {
            get
            {
                List<Field> messageId = MSHSegment.GetFieldById((int)HL7MessageHeaderSegmentPosition.MSH10MessageControlID);
                if (messageId != null && messageId.Count > 0)
                {
                    if (!string.IsNullOrEmpty(messageId[0].Value))
                    {
                        char separator = !string.IsNullOrEmpty(CharacterEncoding) ? CharacterEncoding.ToCharArray().ElementAt(0) : '^';
                        return messageId[0].Value.Split(separator)[0];
                    }
                    else if (messageId[0].Components != null && messageId[0].Components.Count > 0 && !string.IsNullOrEmpty(messageId[0].Components[0].Value))
                        return messageId[0].Components[0].Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Lets IMessage callers reach the concrete message.
        /// </summary>
        public Message GetMessageObject()
        {
            return this;
        }

        public MessagePointer GetMessagePointer()
        {
            return this.MessagePointer;
        }

        /// <summary>
        /// Two messages count as equal when this one has a non-null MessagePointer that compares
        /// equal with == to the other's pointer; otherwise only when the other wraps this very
        /// object. Null is never equal.
        /// </summary>
        public bool IMessageEquals(IMessage otherMessage)
        {
            if (otherMessage == null)
                return false;
            if (this.MessagePointer != null && MessagePointer == otherMessage.GetMessagePointer())
                return true;
            return this == otherMessage.GetMessageObject();
        }

        /// <summary>
        /// Takes over the other message's segment list object itself rather than copying it, plus
        /// its SpecificationId; EndOfLineDelimiter and MessagePointer stay as they were. Both
        /// caches are cleared so the header and segment lookups rescan the new list. A null
        /// argument is ignored.
        /// </summary>
        public void Update(Message message)
        {
            if (message != null)
            {
                Segments = message.Segments;
                SpecificationId = message.SpecificationId;
                _mshSegment = null;
                _lastGetSegment = null;
            }
        }

        /// <summary>
        /// Appends at the end, creating the list if needed; a null segment is ignored. Only the
        /// GetSegment cache is cleared here, not the cached header.
        /// </summary>
        public void AddSegment(Segment segment)
        {
            if (segment != null)
            {
                if (Segments == null)
                    Segments = new List<Segment>();
                Segments.Add(segment);
                _lastGetSegment = null;
            }
        }

        /// <summary>
        /// Every segment whose name equals segmentName exactly, in list order, wherever it sits;
        /// the result is never null and is empty when Segments is null.
        /// </summary>
        public List<Segment> GetAllSegment(string segmentName)
        {
            List<Segment> lSegment = new List<Segment>();
            if (this.Segments != null)
            {
                foreach (Segment s in Segments)
                {
                    if (s.Name == segmentName)
                        lSegment.Add(s);
                }
            }

            return lSegment;
        }

        /// <summary>
        /// Searches from the first segment with no stop names.
        /// </summary>
        public List<Segment> GetSegment(string segmentName, bool isRepeating)
        {
            return GetSegment(segmentName, 0, new List<string>(), isRepeating);
        }

        /// <summary>
        /// Scans from startIndex for segmentName. Before the first match, other segments are
        /// skipped unless their name is in segmentToAvoid, which ends the search. After a match,
        /// the first segment that does not extend the run ends it: with isRepeating only the
        /// consecutive run of matches is collected, without it only the first match. For MSH, PID,
        /// OBX, OBX, NTE, OBX and "OBX" repeating, indexes 2 and 3 are returned and the scan stops
        /// at NTE. Returns null, not an empty list, when nothing matches.
        /// </summary>
        public List<Segment> GetSegment(string segmentName, int startIndex, List<string> segmentToAvoid, bool isRepeating)
        {
            // Repeat flag and avoided names change the result, so they are part of the key; the
            // names are joined with newlines.
            string key = startIndex + "|" + isRepeating + "|" + (segmentToAvoid != null ? string.Join("\n", segmentToAvoid) : string.Empty);
            // A hit needs a non-empty cached result whose first segment has the requested name, so
            // a search that found nothing is never served from cache and is always rerun.
            if (_lastGetSegment != null && _lastGetSegment.Count > 0 && _lastGetSegment[0].Name.Equals(segmentName) && key == _lastGetSegmentKey)
                return _lastGetSegment;

            List<Segment> result = null;
            int index = -1;
            if (!string.IsNullOrEmpty(segmentName) && Segments != null)
            {
                for (int i = startIndex; i < Segments.Count; i++)
                {
                    // index == -1 means no match yet; once a match is taken, a later match is
                    // added only when isRepeating, otherwise it falls to the break below.
                    if (Segments[i].Name == segmentName && (index == -1 || isRepeating))
                    {
                        if (result == null)
                            result = new List<Segment>();
                        result.Add(this.Segments[i]);
                        index = i;
                    }
                    else if ((index >= 0 && index < i) || (!String.IsNullOrEmpty(Segments[i].Name) && segmentToAvoid.Contains(Segments[i].Name)))
                        break;
                }
            }

            // Stored even when null; the check above then ignores it.
            _lastGetSegment = result;
            _lastGetSegmentKey = key;

            return result;
        }

        /// <summary>
        /// Repetition is 1-based among segments of that name; 0 or a negative value asks
        /// ElementAtOrDefault for index -1 or lower, which yields null, as does a repetition past
        /// the last one.
        /// </summary>
        public Segment GetSegment(string name, int repetition)
        {
            if (Segments == null) return null;
            return Segments.Where(s => s.Name == name).ElementAtOrDefault(repetition - 1);
        }
        /// <summary>
        /// Distinct segment names; empty when there are no segments.
        /// </summary>
        public HashSet<string> GetSegmentNames()
        {
            var names = new HashSet<string>();
            if (Segments != null)
            {
                foreach (var segment in Segments)
                {
                    names.Add(segment.Name);
                }
            }
            return names;
        }

        /// <summary>
        /// Searches every segment, starting from the first.
        /// </summary>
        public bool FindElement(object element, out int index)
        {
            return FindElement(element, out index, 0);
        }

        /// <summary>
        /// The out index is the position of the segment that contains the element, found through
        /// Segment.FindElement; the segment's own inner index is discarded. When the element is
        /// this message, index is 0, which callers cannot tell apart from a hit in the first
        /// segment.
        /// </summary>
        public bool FindElement(object element, out int index, int startIndex)
        {
            index = -1;
            if (element != null && element.GetType() == typeof(Message) && element.Equals(this))
            {
                index = 0;
                return true;
            }

            if (this.Segments != null)
            {
                for (int i = startIndex; i < Segments.Count; i++)
                {
                    int indexSegment;
                    if (Segments[i].FindElement(element, out indexSegment))
                    {
                        index = i;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same search as the full overload, with the positions thrown away.
        /// </summary>
        public bool FindElementParent(object element, out Segment segment, out Field field, out Component component, out SubComponent subComponent)
        {
            int indexSegment, indexField;
            int? indexComponent, indexSubComponent;
            return FindElementParent(element, out segment, out indexSegment, out field, out indexField, out component, out indexComponent, out subComponent, out indexSubComponent);
        }

        /// <summary>
        /// All outputs are reset first so a failed search leaves nulls and -1 behind. The first
        /// segment whose FindElementParent succeeds supplies the field, component and subcomponent
        /// and their indexes; this method adds only the segment and its list index. When the
        /// element is this message, true comes back with every output empty.
        /// </summary>
        public bool FindElementParent(object element, out Segment segment, out int segmentIndex, out Field field, out int fieldIndex, out Component component, out int? componentIndex, out SubComponent subComponent, out int? subComponentIndex)
        {
            segment = null;
            segmentIndex = -1;
            field = null;
            fieldIndex = -1;
            component = null;
            componentIndex = null;
            subComponent = null;
            subComponentIndex = null;
            if (element != null && element.GetType() == typeof(Message) && element.Equals(this))
                return true;

            if (this.Segments != null)
            {
                for (int i = 0; i < Segments.Count; i++)
                {
                    if (Segments[i].FindElementParent(element, out field, out fieldIndex, out component, out componentIndex, out subComponent, out subComponentIndex))
                    {
                        segment = Segments[i];
                        segmentIndex = i;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Describes where the element sits as an HL7Field: segment name, field position, component
        /// and subcomponent positions, plus 1-based segment and field repetitions when asked. The
        /// search result is not checked; when nothing is found, or the element is the message
        /// itself, the HL7Field is returned with nothing set.
        /// </summary>
        public HL7Field FindElementPosition(Object element, bool includeRepetitions)
        {
            Segment segment;
            Field field;
            Component component;
            SubComponent subcomponent;
            FindElementParent(element, out segment, out field, out component, out subcomponent);
            var result = new HL7Field();
            if (segment != null)
            {
                result.Segment = segment.Name;
                if (includeRepetitions)
                    result.SegmentRepetition = GetSegmentRepetition(segment);

                if (field != null)
                {
                    result.Field = field.Position;
                    if (includeRepetitions)
                        result.FieldRepetition = segment.GetFieldRepetition(field);

                    if (component != null)
                    {
                        result.Component = field.GetComponentPosition(component);
                        if (subcomponent != null)
                            result.SubComponent = component.GetSubComponentPosition(subcomponent);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 1-based position among same-named segments, e.g. the third PID in the message gives 3;
        /// when IndexOf finds nothing it returns -1, so the sum is 0 and null is returned.
        /// </summary>
        private int? GetSegmentRepetition(Segment segment)
        {
            int repetition = this.GetAllSegment(segment.Name).IndexOf(segment) + 1;
            if (repetition <= 0)
                return null;
            return repetition;
        }
        /// <summary>
        /// Sum of each segment's own total length; 0 when there are no segments.
        /// </summary>
        public int GetTotalLength()
        {
            int length = 0;
            if (this.Segments != null)
            {
                foreach (Segment seg in this.Segments)
                {
                    length += seg.GetTotalLength();
                }
            }
            return length;
        }

        /// <summary>
        /// Equal when both lists are null, or both have the same count and every pair at the same
        /// index passes Segment.Compare; order therefore matters. A null argument is never equal.
        /// </summary>
        public bool Compare(Message otherMessage)
        {
            if (otherMessage == null)
                return false;

            if ((this.Segments == null && otherMessage.Segments != null) || (this.Segments != null && otherMessage.Segments == null) ||
                (this.Segments != null && otherMessage.Segments != null && this.Segments.Count != otherMessage.Segments.Count))
                return false;

            if (this.Segments != null && otherMessage.Segments != null)
            {
                for (int i = 0; i < this.Segments.Count; ++i)
                {
                    if (!this.Segments[i].Compare(otherMessage.Segments[i]))
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reference index 0 means plain first occurrence in list order.
        /// </summary>
        public Field GetField(string segment, int field)
        {
            return GetField(segment, field, 0);
        }

        /// <summary>
        /// Walks backwards from the segment just before referenceSegmentIndex and returns the field
        /// from the nearest earlier segment with that name that has the field; the reference
        /// segment itself is not examined. For MSH, PID, OBR, OBX, OBR, OBX with "OBR" and index 5,
        /// indexes 4 down to 0 are scanned and the OBR at 4 answers. A field of 0 or less means the
        /// segment's first field.
        /// </summary>
        public Field GetField(string segment, int field, int referenceSegmentIndex)
        {
            referenceSegmentIndex = referenceSegmentIndex < 0 ? 0 : referenceSegmentIndex;
            if (referenceSegmentIndex > 0 && referenceSegmentIndex < Segments.Count)
            {
                for (int i = referenceSegmentIndex - 1; i >= 0; i--)
                {
                    Segment s = Segments[i];
                    if (s.Name == segment && s.Fields != null && (field <= 0 || s.ContainsFieldById(field)))
                    {
                        if (field > 0)
                        {
                            return s.GetFieldById(field).FirstOrDefault();
                        }
                        return s.Fields.FirstOrDefault();
                    }
                }
            }
            // Reached when the reference index is 0 or out of range, or the backward search found
            // nothing; takes the first matching field from the top of the list.
            return Segments.Where(s => s.Name == segment && s.Fields != null && (field <= 0 || s.ContainsFieldById(field)))
                           .Select(s => field <= 0 ? s.Fields : s.GetFieldById(field)).SelectMany(p => p).FirstOrDefault();
        }

        /// <summary>
        /// Resolves a field relative to where referenceElement lives: inside its own segment when
        /// that segment has the requested name, otherwise from the nearest earlier segment of that
        /// name. Then narrows to component and subcomponent. Returns an empty string, never null,
        /// when the segment name is empty, field is 0 or less, or nothing is found.
        /// </summary>
        public string GetElementValue(object referenceElement, string segment, int field, int component, int subComponent)
        {
            string result = string.Empty;
            if (!string.IsNullOrEmpty(segment) && field > 0)
            {
                Field tField = null;
                Segment refSegment = null;
                Field refField = null;
                Component refComponent = null;
                SubComponent refSubComponent = null;
                if (referenceElement != null)
                    FindElementParent(referenceElement, out refSegment, out refField, out refComponent, out refSubComponent);

                if (refSegment != null && refSegment.Name == segment)
                {
                    // When the reference element sits inside the requested field, that very field
                    // is used, so the right repetition is read instead of the first.
                    if (refField != null && refField.Position == field)
                        tField = refField;
                    else
                    {
                        List<Field> referenceField = refSegment.GetFieldById(field);
                        tField = referenceField != null ? referenceField.FirstOrDefault() : null;
                    }
                }
                else
                {
                    // With no reference segment the index is 0, so GetField skips the backward
                    // search and takes the first match.
                    int refSegmentIndex = refSegment != null ? this.Segments.IndexOf(refSegment) : 0;
                    tField = GetField(segment, field, refSegmentIndex);
                }

                // Component 1 on a field that has no parsed component 1 answers with the field's
                // own value, e.g. "ABC" with no components gives "ABC"; a component above 1 always
                // goes into the component branch and yields an empty string when missing.
                if (component > 0 && (component > 1 || (tField != null && tField.ContainsComponent(component))))
                {
                    Component refComp = tField != null ? tField.GetComponent(component) : null;
                    if (subComponent > 0)
                    {
                        // Subcomponent 1 is treated the same way: a component without subcomponent
                        // 1 answers with its own value.
                        if (subComponent > 1 || (refComp != null && refComp.ContainsSubComponent(subComponent)))
                        {
                            SubComponent refSub = refComp != null ? refComp.GetSubComponent(subComponent) : null;
                            result = refSub != null && refSub.Value != null ? refSub.Value : string.Empty;
                        }
                        else
                            result = refComp != null && refComp.Value != null ? refComp.Value : string.Empty;
                    }
                    else
                        result = refComp != null && refComp.Value != null ? refComp.Value : string.Empty;
                }
                else
                    result = tField != null && tField.Value != null ? tField.Value : string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Writes newValue into every matching field of every segment with that name, not only the
        /// first. A field of 0 or less targets every field of those segments. At each field the
        /// deepest existing level is set: the subcomponent when it exists, otherwise the component
        /// with its subcomponents cleared, otherwise the whole field with its components cleared.
        /// </summary>
        public void ChangeElementValue(string segment, int field, int component, int subComponent, string newValue)
        {
            IEnumerable<List<Field>> fieldList = Segments.Where(s => s.Name == segment && s.Fields != null && (field <= 0 || s.ContainsFieldById(field)))
                                                        .Select(s => field <= 0 ? s.Fields : s.GetFieldById(field));

            if (fieldList.Count() > 0)
            {
                var listOfField = fieldList.SelectMany(p => p).ToList();

                // Component 1 or less lets every field through, so a field without components is
                // overwritten whole; a higher component or subcomponent is applied only to fields
                // that have at least that many children.
                var filteredListOfField = listOfField.Where(f =>
                    (component <= 1 || (f.Components != null && f.Components.Count >= component)) &&
                    (subComponent <= 1 || (subComponent > 0 && f.Components != null && f.Components.Count >= component
                        && f.Components[component - 1].SubComponents != null && f.Components[component - 1].SubComponents.Count >= subComponent))
                    );

                // The filter is a deferred query, so this Count() and each ElementAt(i) below run
                // it again over listOfField.
                if (filteredListOfField.Count() > 0)
                {
                    for (int i = 0; i < filteredListOfField.Count(); ++i)
                    {
                        Field field2Change = filteredListOfField.ElementAt(i);
                        if (subComponent > 0 && field2Change.Components != null && field2Change.Components.Count >= component
                            && field2Change.Components[component - 1].SubComponents != null && field2Change.Components[component - 1].SubComponents.Count >= subComponent)
                            field2Change.Components[component - 1].SubComponents[subComponent - 1].Value = newValue;
                        else if (component > 0 && field2Change.Components != null && field2Change.Components.Count >= component)
                        {
                            Component tComp = field2Change.Components[component - 1];
                            tComp.SubComponents = null;
                            tComp.Value = newValue;
                        }
                        else
                        {
                            field2Change.Components = null;
                            field2Change.Value = newValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps elements taken from another message onto matching elements of this one, by type.
        /// Elements with no match, or of any other type, are dropped, so the output can be shorter
        /// than the input and its indexes need not line up with it.
        /// </summary>
        public List<object> GetElements(List<object> referenceElements)
        {
            List<object> elements = new List<object>();
            if (referenceElements != null)
            {
                foreach (object element in referenceElements)
                {
                    object targetElement = null;
                    if (element is Segment)
                        targetElement = GetElement(element as Segment);
                    else if (element is Field)
                        targetElement = GetElement(element as Field);
                    else if (element is Component)
                        targetElement = GetElement(element as Component);
                    else if (element is SubComponent)
                        targetElement = GetElement(element as SubComponent);

                    if (targetElement != null)
                        elements.Add(targetElement);
                }
            }

            return elements;
        }

        /// <summary>
        /// With a repetition, at most the one 1-based segment; without one, every segment of that
        /// name.
        /// </summary>
        public List<Segment> GetSegmentsFromPosition(string segmentName, int? segmentRepetition)
        {
            if (segmentRepetition.HasValue)
            {
                var segment = GetSegment(segmentName, segmentRepetition.Value);
                if (segment == null)
                    return new List<Segment>();
                return new List<Segment> { segment };
            }

            return GetAllSegment(segmentName);
        }

        /// <summary>
        /// Every repetition of the field in every segment of that name.
        /// </summary>
        public List<Field> GetFieldsFromPosition(string segmentName, int fieldPosition)
        {
            return GetFieldsFromPosition(segmentName, null, fieldPosition, null);
        }

        /// <summary>
        /// Collects from each chosen segment through Segment.GetFieldsFromPosition; null results
        /// are skipped by AddRangeIfNotNull, so the list is never null.
        /// </summary>
        public List<Field> GetFieldsFromPosition(string segmentName, int? segmentRepetition, int fieldPosition, int? fieldRepetition)
        {
            var fields = new List<Field>();
            var segments = GetSegmentsFromPosition(segmentName, segmentRepetition);
            foreach (var segment in segments)
            {
                var foundFields = segment.GetFieldsFromPosition(fieldPosition, fieldRepetition);
                fields.AddRangeIfNotNull(foundFields);
            }
            return fields;
        }

        /// <summary>
        /// Every repetition, with nothing added when a level is missing.
        /// </summary>
        public List<Component> GetComponentsFromPosition(string segmentName, int fieldPosition, int componentPosition)
        {
            return GetComponentsFromPosition(segmentName, null, fieldPosition, null, componentPosition, false);
        }
        /// <summary>
        /// Collects per segment through Segment.GetComponentsFromPosition, passing
        /// addFirstElementIfMissing through unchanged.
        /// </summary>
        public List<Component> GetComponentsFromPosition(string segmentName, int? segmentRepetition,
                                                         int fieldPosition, int? fieldRepetition, int componentPosition, bool addFirstElementIfMissing)
        {
            var components = new List<Component>();
            var segments = GetSegmentsFromPosition(segmentName, segmentRepetition);
            foreach (var segment in segments)
            {
                var foundComponents = segment.GetComponentsFromPosition(fieldPosition, fieldRepetition, componentPosition, addFirstElementIfMissing);
                components.AddRangeIfNotNull(foundComponents);
            }
            return components;
        }

        /// <summary>
        /// Every repetition, with nothing added when a level is missing.
        /// </summary>
        public List<SubComponent> GetSubComponentsFromPosition(string segmentName, int fieldPosition, int componentPosition, int subComponentPosition)
        {
            return GetSubComponentsFromPosition(segmentName, null, fieldPosition, null, componentPosition, subComponentPosition, false);
        }

        /// <summary>
        /// Collects per segment through Segment.GetSubComponentsFromPosition, passing
        /// addFirstElementIfMissing through unchanged.
        /// </summary>
        public List<SubComponent> GetSubComponentsFromPosition(string segmentName, int? segmentRepetition,
                                                               int fieldPosition, int? fieldRepetition, int componentPosition, int subComponentPosition, bool addFirstElementIfMissing)
        {
            var subcomponents = new List<SubComponent>();
            var segments = GetSegmentsFromPosition(segmentName, segmentRepetition);
            foreach (var segment in segments)
            {
                var foundSubComponents = segment.GetSubComponentsFromPosition(fieldPosition, fieldRepetition,
                                              componentPosition, subComponentPosition, addFirstElementIfMissing);
                subcomponents.AddRangeIfNotNull(foundSubComponents);
            }
            return subcomponents;
        }

        /// <summary>
        /// Reads one value by 1-based positions, where a repetition of 0 or less means the first. A
        /// level given as 0 returns everything under the level above, joined with this message's
        /// delimiters: field 0 gives the whole segment text, component 0 the whole field,
        /// subcomponent 0 the whole component. Returns null, unlike the other overload, when
        /// nothing matches.
        /// </summary>
        public string GetElementValue(string segmentName, int segmentRepetition, int field, int fieldRepetition, int component, int subComponent)
        {
            if (!String.IsNullOrEmpty(segmentName))
            {
                var segments = GetAllSegment(segmentName);
                if (segments.IsNotEmpty())
                {
                    int index = segmentRepetition > 0 ? segmentRepetition - 1 : 0;
                    var segment = segments.ElementAtOrDefault(index);
                    if (segment != null)
                    {
                        if (field > 0)
                        {
                            var fields = segment.GetFieldById(field);
                            if (fields.IsNotEmpty())
                            {
                                int fieldIndex = fieldRepetition > 0 ? fieldRepetition - 1 : 0;
                                var result = fields.ElementAtOrDefault(fieldIndex);
                                if (result != null)
                                {
                                    if (component > 0)
                                    {
                                        var tComponent = result.GetComponent(component);
                                        if (tComponent != null)
                                        {
                                            if (subComponent > 0)
                                            {
                                                var tSubComponent = tComponent.GetSubComponent(subComponent);
                                                // Subcomponent 1 on a component without children
                                                // answers with the component's own value.
                                                if (tSubComponent != null)
                                                    return tSubComponent.Value.GetValueOrDefault(String.Empty);
                                                else if (subComponent == 1 && !tComponent.HasChildren)
                                                    return tComponent.Value.GetValueOrDefault(String.Empty);
                                            }
                                            else
                                                return tComponent.GetChildrenValues(this.CharacterEncoding);
                                        }
                                        // Also reached when the component or subcomponent was not
                                        // found; a field without children then answers component 1
                                        // with its own value.
                                        if (component == 1 && !result.HasChildren)
                                            return result.Value.GetValueOrDefault(String.Empty);
                                    }
                                    else
                                        return result.GetChildrenValues(this.FieldDelimiter, this.CharacterEncoding);
                                }
                            }
                        }
                        else
                            return segment.GetChildrenValues(this.FieldDelimiter, this.CharacterEncoding);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Serializes the first occurrence of the field with this message's field delimiter and
        /// encoding characters; null when it does not exist.
        /// </summary>
        public string GetFieldFirstValue(string segment, int field)
        {
            var fieldList = this.GetField(segment, field);
            if (fieldList == null)
                return null;
            return HL7MessageWriter.WriteField(fieldList, this.FieldDelimiter, this.CharacterEncoding);
        }

        /// <summary>
        /// Serializes the component of the first occurrence of the field with this message's
        /// encoding characters; null when the field or component is missing.
        /// </summary>
        public string GetComponentFirstValue(string segment, int field, int component)
        {
            var refField = this.GetField(segment, field);
            if (refField != null)
            {
                var refComponent = refField.GetComponent(component);
                if (refComponent != null)
                    return HL7MessageWriter.WriteComponent(refComponent, this.CharacterEncoding);
            }
            return null;
        }

        /// <summary>
        /// Serializes the subcomponent of the first occurrence of the field; null when any level is
        /// missing.
        /// </summary>
        public string GetSubComponentFirstValue(string segment, int field, int component, int subComponent)
        {
            var refField = this.GetField(segment, field);
            if (refField != null)
            {
                var refComponent = refField.GetComponent(component);
                if (refComponent != null)
                {
                    var refSubComponent = refComponent.GetSubComponent(subComponent);
                    if (refSubComponent != null)
                        return HL7MessageWriter.WriteSubComponent(refSubComponent);
                }
            }
            return null;
        }

        /// <summary>
        /// Passes empty strings for the three delimiter patterns.
        /// </summary>
        public static Message CreateMessageFromString(String content)
        {
            return CreateMessageFromString(content, String.Empty, String.Empty, String.Empty);
        }

        /// <summary>
        /// Null when the reader returns null, and also null when it returns an empty list.
        /// </summary>
        public static Message CreateMessageFromString(string content, string messageBeginningDelimiterRegex,
            string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex)
        {
            var messages = CreateMessagesFromString(content, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex);
            if (messages == null)
                return null;
            return messages.FirstOrDefault();
        }

        public static List<Message> CreateMessagesFromString(string content)
        {
            return CreateMessagesFromString(content, String.Empty, String.Empty, String.Empty);
        }

        /// <summary>
        /// Parsing is handed to HL7MessageReader.LoadMessagesInString with the given patterns.
        /// </summary>
        public static List<Message> CreateMessagesFromString(string content, string messageBeginningDelimiterRegex,
            string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex)
        {
            return HL7MessageReader.LoadMessagesInString(content, messageBeginningDelimiterRegex,
                messageEndingDelimiterRegex, segmentEndingDelimiterRegex, true);
        }

        /// <summary>
        /// Parses with empty delimiter patterns, then stamps specificationId on every message. A
        /// message is validated only when that id is non-empty and present in dictDefinition, and
        /// the validator's returned message replaces the parsed one in the list; errors go to the
        /// validationErrors list passed in.
        /// </summary>
        public static List<Message> CreateAndValidateMessagesFromString(string content, string specificationId, Dictionary<string, Specification.SpecificationDefinition> dictDefinition,
                                                                        List<string> variables, HL7MessageValidatorOptions options, List<HL7MessageValidationErrorEventArgs> validationErrors)
        {
            var messages = CreateMessagesFromString(content);
            for (int i = 0; i < messages.Count; i++)
            {
                messages[i].SpecificationId = specificationId;
                if (!String.IsNullOrEmpty(messages[i].SpecificationId) && dictDefinition.ContainsKey(messages[i].SpecificationId))
                    messages[i] = HL7MessageValidator.ValidateMessage(messages[i], dictDefinition[messages[i].SpecificationId], variables, options, validationErrors);
            }
            return messages;
        }

        public string GetSpecifiedEOLDelimiterOrDefault()
        {
            // HL7Delimiter.Segment stands in when no delimiter was set.
            return String.IsNullOrEmpty(this.EndOfLineDelimiter) ? HL7Delimiter.Segment : this.EndOfLineDelimiter;
        }

        /// <summary>
        /// Disposes the cached header and then the segment list; the header is normally also an
        /// entry of Segments. Any exception during disposal is swallowed.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_mshSegment != null)
                    _mshSegment.Dispose();
                if (Segments != null)
                    Segments.DisposeAndClear();
            }
            catch { }
        }
        /// <summary>
        /// A single segment with the reference's name is returned without looking at its content.
        /// With several, candidates must have the same highest field id, and the first whose
        /// serialized text compares equal to the reference's text is returned; null when none does.
        /// </summary>
        private Segment GetElement(Segment referenceSegment)
        {
            if (referenceSegment != null)
            {
                var segments = this.GetAllSegment(referenceSegment.Name);
                if (segments.Count == 1)
                    return segments[0];
                else if (segments.Count > 0)
                {
                    string refValue = HL7MessageWriter.WriteSegment(referenceSegment, this.FieldDelimiter, this.CharacterEncoding);
                    foreach (var segment in segments)
                    {
                        if (segment.GetMaxFieldId() != referenceSegment.GetMaxFieldId())
                            continue;

                        string tValue = HL7MessageWriter.WriteSegment(segment, this.FieldDelimiter, this.CharacterEncoding);
                        if (tValue.Compare(refValue, false, false))
                            return segment;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the reference field's own segment name and field position, then compares serialized
        /// text of each field repetition at that position. The search goes through GetSegment with
        /// repeats, which returns only the first consecutive run of that segment, so same-named
        /// segments after an interruption are not searched.
        /// </summary>
        private Field GetElement(Field referenceField)
        {
            if (referenceField != null)
            {
                string refValue = HL7MessageWriter.WriteField(referenceField, this.FieldDelimiter, this.CharacterEncoding);
                string refSegmentName = String.Empty;
                int refFieldPosition = -1;
                referenceField.GetPosition(out refSegmentName, out refFieldPosition);
                if (!String.IsNullOrEmpty(refSegmentName) && refFieldPosition > 0)
                {
                    var segments = this.GetSegment(refSegmentName, true);
                    if (segments != null)
                    {
                        foreach (var segment in segments)
                        {
                            var fields = segment.GetFieldById(refFieldPosition);
                            if (fields != null)
                            {
                                foreach (var field in fields)
                                {
                                    string tValue = HL7MessageWriter.WriteField(field, this.FieldDelimiter, this.CharacterEncoding);
                                    if (tValue.Compare(refValue, false, false))
                                        return field;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as for a field, one level deeper; components are serialized with the
        /// encoding characters only and compared as text.
        /// </summary>
        private Component GetElement(Component referenceComponent)
        {
            if (referenceComponent != null)
            {
                string refValue = HL7MessageWriter.WriteComponent(referenceComponent, this.CharacterEncoding);
                string refSegmentName = String.Empty;
                int refFieldPosition = -1;
                int refComponentPosition = -1;
                referenceComponent.GetPosition(out refSegmentName, out refFieldPosition, out refComponentPosition);
                if (!String.IsNullOrEmpty(refSegmentName) && refFieldPosition > 0 && refComponentPosition > 0)
                {
                    var segments = this.GetSegment(refSegmentName, true);
                    if (segments != null)
                    {
                        foreach (var segment in segments)
                        {
                            var fields = segment.GetFieldById(refFieldPosition);
                            if (fields != null)
                            {
                                foreach (var field in fields)
                                {
                                    var component = field.GetComponent(refComponentPosition);
                                    if (component != null)
                                    {
                                        string tValue = HL7MessageWriter.WriteComponent(component, this.CharacterEncoding);
                                        if (tValue.Compare(refValue, false, false))
                                            return component;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same positional search down to the subcomponent, but values are compared directly
        /// without serializing.
        /// </summary>
        private SubComponent GetElement(SubComponent referenceSubComponent)
        {
            if (referenceSubComponent != null)
            {
                string refSegmentName = String.Empty;
                int refFieldPosition = -1;
                int refComponentPosition = -1;
                int refSubComponentPosition = -1;
                referenceSubComponent.GetPosition(out refSegmentName, out refFieldPosition, out refComponentPosition, out refSubComponentPosition);
                if (!String.IsNullOrEmpty(refSegmentName) && refFieldPosition > 0 && refComponentPosition > 0 && refSubComponentPosition > 0)
                {
                    var segments = this.GetSegment(refSegmentName, true);
                    if (segments != null)
                    {
                        foreach (var segment in segments)
                        {
                            var fields = segment.GetFieldById(refFieldPosition);
                            if (fields != null)
                            {
                                foreach (var field in fields)
                                {
                                    var component = field.GetComponent(refComponentPosition);
                                    if (component != null)
                                    {
                                        var subComponent = component.GetSubComponent(refSubComponentPosition);
                                        if (subComponent != null && subComponent.Value.Compare(referenceSubComponent.Value, false, false))
                                            return subComponent;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
