/*
 * Lets scripts running in a Jurassic engine read an HL7 message. Header values come from fixed MSH
 * positions, and get and getAll turn a position string into wrappers for the matching segments,
 * fields, components or subcomponents. Each accessor builds fresh wrapper objects over the same
 * shared message. The message must be attached, by the two-argument constructor or WithMessage,
 * before any member that reads it is used.
 */
using System.Linq;
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class MessageObjectInstance : ObjectInstance
    {
        #region Properties

        /// <summary>
        /// Set only through WithMessage, and null after the one-argument constructor until that
        /// call is made.
        /// </summary>
        private Message.Message Message { get; set; }

        [JSPropertyAttribute(Name = "sendingApplication")]
        public string SendingApplication
        {
            // Takes the text of the first match at MSH.3, and a missing value gives an empty
            // string rather than null; receivingApplication below does the same with MSH.5.
            get { return Get("MSH.3")?.ToString() ?? string.Empty; }
        }

        [JSPropertyAttribute(Name = "receivingApplication")]
        public string ReceivingApplication
        {
            get { return Get("MSH.5")?.ToString() ?? string.Empty; }
        }

        [JSPropertyAttribute(Name = "messageType")]
        public string MessageType
        {
            get
            {
                // Joins the message type and trigger event with an underscore, so "ADT" and "A01"
                // give "ADT_A01". If only one of them is present it is returned alone, and if
                // neither is, the result is null or empty rather than a guaranteed empty string.
                var messageType = Get("MSH.9.1")?.ToString();
                var triggerEvent = Get("MSH.9.2")?.ToString();
                if (string.IsNullOrEmpty(triggerEvent))
                {
                    return messageType;
                }

                if (string.IsNullOrEmpty(messageType))
                {
                    return triggerEvent;
                }

                return $"{messageType}_{triggerEvent}";
            }
        }

        [JSPropertyAttribute(Name = "segments")]
        public ArrayInstance Segments
        {
            get
            {
                // New wrappers are created on every read, so two reads give distinct script
                // objects for the same segments.
                var segments = Message.Segments.Select(x => new SegmentObjectInstance(Engine, Message, x)).ToArray();
                return Engine.Array.New(segments);
            }
        }

        #endregion

        #region Constructors

        public MessageObjectInstance(ScriptEngine engine) : base(engine)
        {
            // Exposes the JSFunction-marked methods (get, getAll and toString) to scripts; the
            // two-argument constructor chains here so that this runs first.
            PopulateFunctions();
        }

        public MessageObjectInstance(ScriptEngine engine, Message.Message message) : this(engine)
        {
            WithMessage(message);
        }

        #endregion

        #region Methods

        public void WithMessage(Message.Message message)
        {
            Message = message;
        }

        [JSFunctionAttribute(Name = "get")]
        public ObjectInstance Get(string position)
        {
            // Returns the first match, or null when the position matches nothing.
            return GetValues(position).FirstOrDefault();
        }
 
        [JSFunctionAttribute(Name = "getAll")]
        public ArrayInstance GetAll(string position)
        {
            var values = GetValues(position);
            // An unmatched position yields an empty script array, not null.
            return Engine.Array.New(values);
        }

        [JSFunctionAttribute(Name = "toString")]
        public override string ToString()
        {
            // Serialises the whole attached message, not just one part of it.
            return HL7MessageWriter.WriteHL7Message(Message);
        }

        private ObjectInstance[] GetValues(string position)
        {
            var utilField = HL7Field.CreateFieldFromPosition(position);

            // A segment-level position with no segment name has nothing to look up, so it matches
            // nothing.
            if (utilField.HL7Type == HL7Type.Segment && string.IsNullOrEmpty(utilField.Segment))
            {
                return new ObjectInstance[] { };
            }

            // The parsed depth picks both the message lookup and the wrapper type. Missing indices
            // become 0 through GetValueOrDefault, while repetition values are passed through
            // unchanged.
            switch (utilField.HL7Type)
            {
                case HL7Type.Segment:
                    return Message.GetSegmentsFromPosition(utilField.Segment, utilField.SegmentRepetition).Select(x => new SegmentObjectInstance(Engine, Message, x)).ToArray();
                case HL7Type.Field:
                    return Message.GetFieldsFromPosition(utilField.Segment, utilField.SegmentRepetition, utilField.Field.GetValueOrDefault(), utilField.FieldRepetition).Select(x => new FieldObjectInstance(Engine, Message, x)).ToArray();
                case HL7Type.Component:
                    return Message.GetComponentsFromPosition(utilField.Segment, utilField.SegmentRepetition, utilField.Field.GetValueOrDefault(), utilField.FieldRepetition, utilField.Component.GetValueOrDefault(), true).Select(x => new ComponentObjectInstance(Engine, Message, x)).ToArray();
                case HL7Type.SubComponent:
                    return Message.GetSubComponentsFromPosition(utilField.Segment, utilField.SegmentRepetition, utilField.Field.GetValueOrDefault(), utilField.FieldRepetition, utilField.Component.GetValueOrDefault(), utilField.SubComponent.GetValueOrDefault(), true).Select(x => new SubComponentObjectInstance(Engine, Message, x)).ToArray();
                default:
                    return new ObjectInstance[] { };
            }
        }

        #endregion
    }
}
