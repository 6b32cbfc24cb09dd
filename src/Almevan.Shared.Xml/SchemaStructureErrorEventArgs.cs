/*
 * Event data for a schema structure error, pairing an XmlSchemaValidationException with its
 * message text; both stay unset after the parameterless constructor.
 */
using System;
using System.Xml.Schema;

namespace Almevan.Shared.Xml
{
    public class SchemaStructureErrorEventArgs : EventArgs {
        public SchemaStructureErrorEventArgs() {}

        public SchemaStructureErrorEventArgs(XmlSchemaValidationException exception, string message) {
            Exception = exception;
            Message = message;
        }

        public XmlSchemaValidationException Exception { get; set; }

        public string Message { get; set; }
    }

}
