/*
 * Exception for a script that fails validation, carrying the JsScript involved and its index so a
 * handler can tell which entry caused it; one constructor also keeps the underlying exception.
 */
using System;
using Jurassic;

namespace Almevan.Shared {

    public class JsScriptValidationException : Exception {

        public JsScriptValidationException(string message, JsScript script, int scriptIndex) : base(message) {
            Script = script;
            ScriptIndex = scriptIndex;
        }

        public JsScriptValidationException(string message, Exception innerException, JsScript script, int scriptIndex) : base(message, innerException) {
            Script = script;
            ScriptIndex = scriptIndex;
        }

        public JsScript Script { get; set; }
        public int ScriptIndex { get; set; }
    }
}
