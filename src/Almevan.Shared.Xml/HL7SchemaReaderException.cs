/*
 * Exception for HL7 schema reading failures that can carry an HL7SchemaReaderExceptionType
 * category alongside the message and inner exception.
 */
using System;

namespace Almevan.Shared.Xml
{
    public class HL7SchemaReaderException : Exception
    {
        public HL7SchemaReaderException(string message) : base(message)
        {
        }

        public HL7SchemaReaderException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public HL7SchemaReaderException(string message, Exception innerException, HL7SchemaReaderExceptionType type) : base(message, innerException) {
            Type = type;
        }

        /// <summary>
        /// Only the three-argument constructor sets this; the others leave the enum's default
        /// value.
        /// </summary>
        public HL7SchemaReaderExceptionType Type { get; set; }
    }
}
