/*
 * Wraps one subcomponent of a parsed HL7 message as a script value that can report its position,
 * take a new value and serialize back to HL7 text. Because subcomponents are the lowest level,
 * lookups below them return null. The message is kept next to the subcomponent only so that the
 * position strings can be computed.
 */
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.HL7.Message;
namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class SubComponentObjectInstance : DataTypeObjectInstance
    {
        #region Properties

        private Message.Message Message { get; set; } 

        private SubComponent SubComponent { get; set; }

        [JSPropertyAttribute(Name = "position")]
        public override string Position => GetElementPosition(Message, SubComponent, false);

        [JSPropertyAttribute(Name = "absolutePosition")]
        public override string AbsolutePosition => GetElementPosition(Message, SubComponent, true);

        #endregion


        #region Constructors

        public SubComponentObjectInstance(ScriptEngine engine) : base(engine)
        {
        }

        public SubComponentObjectInstance(ScriptEngine engine, Message.Message message, SubComponent subComponent) : this(engine)
        {
            WithSubComponent(message, subComponent);
        }

        #endregion

        #region Methods

        public void WithSubComponent(Message.Message message, SubComponent subComponent)
        {
            Message = message;
            SubComponent = subComponent;
        }

        public override ObjectInstance Get(string position)
        {
            // Subcomponents do not have more sub levels
            return null;
        }

        public override void SetValue(string value)
        {
            // WithSubComponent must have been called first; the string is assigned as given, with
            // no parsing or escaping here.
            SubComponent.Value = value;
        }

        public override string ToString()
        {
            // Gives the subcomponent as HL7 text from HL7MessageWriter rather than the bare Value
            // string.
            return HL7MessageWriter.WriteSubComponent(SubComponent);
        }

        #endregion
    }
}
