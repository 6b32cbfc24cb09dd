using System;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Error while writing HL7 (ER7) messages.
    /// </summary>
    public class HL7MessageWriterException : Exception
    {
        public HL7MessageWriterException(string message, Exception innerException, params object[] sources) : base(message, innerException)
        {
            Sources = sources;
        }

        /// <summary>
        /// Gets what was being processed when the error occurred (file, stream, document, node, element, content…).
        /// </summary>
        public object[] Sources { get; private set; }
    }
}
