/*
 * Wraps a ValidationError as a JavaScript object, so scripts can set code, summary and description
 * and get a JSON string from toString. Every property reads and writes straight through to the
 * wrapped ValidationError, so C# code holding that same instance sees what the script wrote.
 */
using Almevan.Shared.HL7.Message;
using Jurassic;
using Jurassic.Library;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class ValidationErrorObjectInstance : ObjectInstance
    {
        private ValidationError _validationError;


        public ValidationErrorObjectInstance(ScriptEngine engine) : base(engine)
        {
            // Starts with an empty ValidationError so the properties have something to read and
            // write before any other error is attached.
            WithValidationError(new ValidationError());
            PopulateFunctions();
        }


        /// <summary>
        /// Swaps the backing object. Later script writes go to the new error, and the previous one
        /// stops receiving them.
        /// </summary>
        public void WithValidationError(ValidationError error)
        {
            _validationError = error;
        }


        #region Properties

        [JSProperty(Name = "code")]
        public string Code 
        {
            get { return _validationError.Code; }
            set { _validationError.Code = value; }
        }

        [JSProperty(Name = "summary")]
        public string Summary
        {
            get { return _validationError.Summary; }
            set { _validationError.Summary = value; }
        }

        [JSProperty(Name = "description")]
        public string Description
        {
            get { return _validationError.Description; }
            set { _validationError.Description = value; }
        }
        #endregion

        #region Methods
        [JSFunction(Name = "toString")]
        public override string ToString()
        {
            // Returns the JSON form of the wrapped error, leaving out null properties.
            return _validationError.ToJson();
        }
        #endregion
    }
}
