/*
 * Gives the field, component and subcomponent wrappers a shared JavaScript surface: position
 * properties and get, setValue and toString functions. Each concrete wrapper supplies the
 * behaviour. Create picks the wrapper that matches an IDataTypeInstance, and GetElementPosition
 * turns the element's location in the message into a position string.
 */
using Almevan.Shared.HL7.Message;
using Almevan.Shared.Util;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public abstract class DataTypeObjectInstance : ObjectInstance
    {
        public abstract string Position { get; }
        public abstract string AbsolutePosition { get; }


        protected DataTypeObjectInstance(ScriptEngine engine) : base(engine)
        {
            // Registers the JSFunction-marked methods on the instance. This runs in the base
            // constructor, before a derived constructor has set its message and element, so
            // nothing it triggers may use them.
            PopulateFunctions();
        }


        public static DataTypeObjectInstance Create(ScriptEngine engine, Message.Message message, IDataTypeInstance instance)
        {
            switch (instance)
            {
                // Each case unwraps the element held by the data-type instance and wraps it with
                // the same message.
                case FieldDataTypeInstance field:
                    return new FieldObjectInstance(engine, message, field.Field);
                case ComponentDataTypeInstance component:
                    return new ComponentObjectInstance(engine, message, component.Component);
                case SubComponentDataTypeInstance subComponent:
                    return new SubComponentObjectInstance(engine, message, subComponent.SubComponent);
                default:
                    // Any other IDataTypeInstance implementation gives null rather than an
                    // exception.
                    return null;
            }
        }


        protected string GetElementPosition(Message.Message message, object element, bool includeRepetitions)
        {
            // The message finds where the element sits. includeRepetitions chooses between the
            // relative and the absolute form of the position.
            return HL7Util.GetPositionFromHL7Field(message.FindElementPosition(element, includeRepetitions));
        }


        #region Methods
        [JSFunction(Name = "get")]
        public abstract ObjectInstance Get(string position);


        [JSFunction(Name = "setValue")]
        public abstract void SetValue(string value);

        [JSFunction(Name = "toString")]
        public abstract override string ToString();
        #endregion
    }
}
