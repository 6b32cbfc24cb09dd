/*
 * Exposes one component of an HL7 message to Jurassic scripts as a JavaScript object. Scripts can
 * read its relative and absolute position, list its subcomponents, look up one subcomponent by
 * number, overwrite the whole component from a string, and serialize it. Every member reads the
 * Message and Component properties, so they must be set through the three-argument constructor or
 * WithComponent before the object is handed to a script. Subcomponents come back as new
 * SubComponentObjectInstance wrappers that share the same message.
 */
using System;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class ComponentObjectInstance : DataTypeObjectInstance
    {
        private Message.Message Message { get; set; }
        private Component Component { get; set; }


        /// <summary>
        /// Leaves Message and Component null, so WithComponent has to run before any script touches
        /// this object; each property and method dereferences them.
        /// </summary>
        public ComponentObjectInstance(ScriptEngine engine) : base(engine) { }


        public ComponentObjectInstance(ScriptEngine engine, Message.Message message, Component component) : this(engine)
        {
            WithComponent(message, component);
        }


        /// <summary>
        /// Can be called again to point an existing wrapper at a different component without
        /// building a new JavaScript object.
        /// </summary>
        public void WithComponent(Message.Message message, Component component)
        {
            Message = message;
            Component = component;
        }


        #region Properties
        [JSProperty(Name = "position")]
        public override string Position
        {
            get
            {
                // Passing false leaves repetitions out of the position; AbsolutePosition below
                // passes true to include them.
                return GetElementPosition(Message, Component, false);
            }
        }


        [JSProperty(Name = "absolutePosition")]
        public override string AbsolutePosition
        {
            get
            {
                return GetElementPosition(Message, Component, true);
            }
        }


        [JSProperty(Name = "subComponents")]
        public ArrayInstance SubComponents
        {
            get
            {
                // Builds a new array of new wrappers on every read, so reading subComponents twice
                // gives two sets of distinct JavaScript objects over the same subcomponents.
                SubComponentObjectInstance[] components = Component.SubComponents
                    .Select(x => new SubComponentObjectInstance(Engine, Message, x)).ToArray();
                return Engine.Array.New(components);
            }
        }
        #endregion

        #region Methods


        public override ObjectInstance Get(string position)
        {
            // The whole position string is taken as a subcomponent number: "2" gives SubComponent
            // 2.
            HL7Field field = CreateFieldFromPosition(position);
            if (field.HL7Type == HL7Type.SubComponent)
            {
                // GetValueOrDefault turns a missing number into 0.
                SubComponent subComponent = Component.GetSubComponentFromPosition(field.SubComponent.GetValueOrDefault(), true);
                if (subComponent != null)
                {
                    return new SubComponentObjectInstance(Engine, Message, subComponent);
                }
            }
            // Script callers get null when the position does not resolve to a subcomponent or no
            // subcomponent exists there.
            return null;
        }


        public override void SetValue(string value)
        {
            // Replaces the component's content using this message's own subcomponent and escape
            // delimiters rather than fixed characters.
            Component.ResetComponentWithValue(value, Message.SubComponentDelimiter, Message.EscapeDelimiter);
        }


        public override string ToString()
        {
            // Serializes only this component, in the message's character encoding.
            return HL7MessageWriter.WriteComponent(Component, Message.CharacterEncoding);
        }


        private HL7Field CreateFieldFromPosition(string position)
        {
            return new HL7Field { SubComponent = FormatUtil.TryParseNullableInt(position) };
        }
        #endregion
    }
}
