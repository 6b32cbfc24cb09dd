/*
 * Gives scripts a constructor function: calling it with new returns a fresh
 * ValidationErrorObjectInstance bound to the same engine.
 */
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class ValidationErrorConstructor : ClrFunction
    {
        /// <summary>
        /// Function.InstancePrototype becomes this function's prototype. The
        /// ValidationErrorObjectInstance passed here becomes the prototype of the objects it
        /// constructs.
        /// </summary>
        public ValidationErrorConstructor(ScriptEngine engine, string name)
            : base(engine.Function.InstancePrototype, name, new ValidationErrorObjectInstance(engine))
        {
        }

        /// <summary>
        /// JSConstructorFunction makes this the method Jurassic calls when a script uses new on
        /// this function.
        /// </summary>
        [JSConstructorFunction]
        public ValidationErrorObjectInstance Construct()
        {
            return new ValidationErrorObjectInstance(this.Engine);
        }
    }
}
