/*
 * Exposes one field of an HL7 message to Jurassic scripts as a JavaScript object. Scripts can read
 * its positions, list its components, look up a component or subcomponent by a dotted position,
 * overwrite the field from a string, and serialize it. Message and Field must be set through the
 * three-argument constructor or WithField before any member is used. Components and subcomponents
 * come back as new wrapper objects bound to the same message, so a script can walk from field to
 * component to subcomponent.
 */
using System;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class FieldObjectInstance : DataTypeObjectInstance
    {
        private Message.Message Message { get; set; }
        private Field Field { get; set; }


        /// <summary>
        /// Leaves Message and Field null; WithField must be called before a script uses the object.
        /// </summary>
        public FieldObjectInstance(ScriptEngine engine) : base(engine){ }


        public FieldObjectInstance(ScriptEngine engine, Message.Message message, Field field) : base(engine)
        {
            WithField(message, field);
        }


        public void WithField(Message.Message message, Field field)
        {
            Message = message;
            Field = field;
        }
        

        #region Properties
        [JSProperty(Name = "position")]
        public override string Position
        {
            get
            {
                return GetElementPosition(Message, Field, false);
            }
        }


        [JSProperty(Name = "absolutePosition")]
        public override string AbsolutePosition
        {
            get
            {
                return GetElementPosition(Message, Field, true);
            }
        }



        [JSProperty(Name = "components")]
        public ArrayInstance Components {
            get {
                // Each read builds a new array of new ComponentObjectInstance wrappers over the
                // field's current components.
                ComponentObjectInstance[] components = Field.Components
                    .Select(x => new ComponentObjectInstance(Engine, Message, x)).ToArray();
                return Engine.Array.New(components);
            }
        }


        #endregion

        #region Methods


        public override ObjectInstance Get(string position)
        {
            // "3" gives Component 3 with no subcomponent, and "3.2" gives Component 3 with
            // SubComponent 2. Which branch runs depends on the HL7Type this produces.
            HL7Field field = CreateFieldFromPosition(position);
            switch (field.HL7Type)
            {
                case HL7Type.Component:
                    {
                        // A missing component number becomes 0 through GetValueOrDefault.
                        Component component = Field.GetComponentFromPosition(field.Component.GetValueOrDefault(), true);
                        if (component != null)
                        {
                            return new ComponentObjectInstance(Engine, Message, component);
                        }
                    }
                    break;
                case HL7Type.SubComponent:
                    {
                        // Both numbers are needed here. For "3.2" this asks the field for
                        // subcomponent 2 of component 3.
                        SubComponent subComponent = Field.GetSubComponentFromPosition(field.Component.GetValueOrDefault(), field.SubComponent.GetValueOrDefault(), true);
                        if (subComponent != null)
                        {
                            return new SubComponentObjectInstance(Engine, Message, subComponent);
                        }
                    }
                    break;
            }
            // Reached for any other type, an unparsable position, or a lookup that found nothing.
            return null;
        }


        public override void SetValue(string value)
        {
            // Rebuilds the field's content using all three inner delimiters of this message,
            // component, subcomponent and escape, so one string can describe the whole field.
            Field.ResetFieldWithValue(value, Message.ComponentDelimiter, Message.SubComponentDelimiter, Message.EscapeDelimiter);
        }


        public override string ToString()
        {
            // The message's field delimiter and character encoding are passed along with the
            // field.
            return HL7MessageWriter.WriteField(Field, Message.FieldDelimiter, Message.CharacterEncoding);
        }


        private HL7Field CreateFieldFromPosition(string position)
        {
            // Only the first two dot-separated parts are used: "1.2.3" reads as component 1,
            // subcomponent 2. A missing part becomes null through ElementAtOrDefault.
            string[] segments = position.Split('.');
            return new HL7Field
            {
                Component = FormatUtil.TryParseNullableInt(segments.ElementAtOrDefault(0)),
                SubComponent = FormatUtil.TryParseNullableInt(segments.ElementAtOrDefault(1))
            };
        }
        #endregion
    }
}
