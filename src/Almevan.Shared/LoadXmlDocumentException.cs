using System;

namespace Almevan.Shared
{
    /// <summary>
    /// Thrown when an XML document cannot be loaded.
    /// </summary>
    public class LoadXmlDocumentException : Exception
    {
        public LoadXmlDocumentException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
