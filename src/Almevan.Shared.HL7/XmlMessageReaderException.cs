using System;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Error while reading HL7 messages from their XML form.
    /// </summary>
    public class XmlMessageReaderException : Exception
    {
        public XmlMessageReaderException(string message, Exception innerException, params object[] sources) : base(message, innerException)
        {
            Sources = sources;
        }

        /// <summary>
        /// Gets what was being processed when the error occurred (file, stream, document, node, element, content…).
        /// </summary>
        public object[] Sources { get; private set; }
    }
}
