/*
 * Gives scripts a view of one HL7 segment inside its message. The id and fields members read the
 * segment directly, while get and getAll resolve a position string relative to this segment and
 * wrap the matches. The owning message is kept alongside the segment so child wrappers are tied to
 * it and toString can use its delimiters and encoding. Both must be attached, by the
 * three-argument constructor or WithSegment, before any member reads them.
 */
using System.Linq;
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class SegmentObjectInstance : ObjectInstance
    {
        #region Properties

        private Message.Message Message { get; set; }

        /// <summary>
        /// Null until WithSegment runs, and every script-facing member reads it.
        /// </summary>
        private Message.Segment Segment { get; set; }

        [JSPropertyAttribute(Name = "id")]
        public string Id
        {
            get { return Segment.Name; }
        }

        [JSPropertyAttribute(Name = "fields")]
        public ArrayInstance Fields
        {
            get
            {
                // Each read builds new field wrappers that share the same message.
                var fields = Segment.Fields.Select(x => new FieldObjectInstance(Engine, Message, x)).ToArray();
                return Engine.Array.New(fields);
            }
        }

        #endregion

        #region Constructors

        public SegmentObjectInstance(ScriptEngine engine) : base(engine)
        {
            // Registers get, getAll and toString with the engine so that scripts can call them.
            PopulateFunctions();
        }

        public SegmentObjectInstance(ScriptEngine engine, Message.Message message, Message.Segment segment) : this(engine)
        {
            WithSegment(message, segment);
        }

        #endregion

        #region Methods

        public void WithSegment(Message.Message message, Message.Segment segment)
        {
            Message = message;
            Segment = segment;
        }

        [JSFunctionAttribute(Name = "get")]
        public ObjectInstance Get(string position)
        {
            // Returns the first match, or null when nothing matches.
            return GetValues(position).FirstOrDefault();
        }

        [JSFunctionAttribute(Name = "getAll")]
        public ArrayInstance GetAll(string position)
        {
            var values = GetValues(position);
            return Engine.Array.New(values);
        }

        [JSFunctionAttribute(Name = "toString")]
        public override string ToString()
        {
            // Writes only this segment, but takes the field delimiter and character encoding from
            // the owning message, so Message must be set as well as Segment.
            return HL7MessageWriter.WriteSegment(Segment, Message.FieldDelimiter, Message.CharacterEncoding);
        }

        private ObjectInstance[] GetValues(string position)
        {
            var utilField = HL7Field.CreateFieldFromPosition(position);
            // Positions are resolved against this segment, and the segment name and repetition
            // from the parsed position are not passed on. For example, "PID.3.1" reads field 3,
            // component 1 of this segment whatever its id. A segment-level position falls to the
            // default and matches nothing.
            switch (utilField.HL7Type)
            {
                case HL7Type.Field:
                    return Segment.GetFieldsFromPosition(utilField.Field.GetValueOrDefault(), utilField.FieldRepetition).Select(x => new FieldObjectInstance(Engine, Message, x)).ToArray();
                case HL7Type.Component:
                    return Segment.GetComponentsFromPosition(utilField.Field.GetValueOrDefault(), utilField.FieldRepetition, utilField.Component.GetValueOrDefault(), true).Select(x => new ComponentObjectInstance(Engine, Message, x)).ToArray();
                case HL7Type.SubComponent:
                    return Segment.GetSubComponentsFromPosition(utilField.Field.GetValueOrDefault(), utilField.FieldRepetition, utilField.Component.GetValueOrDefault(), utilField.SubComponent.GetValueOrDefault(), true).Select(x => new SubComponentObjectInstance(Engine, Message, x)).ToArray();
                default:
                    return new ObjectInstance[] { };
            }
        }

        #endregion
    }
}
