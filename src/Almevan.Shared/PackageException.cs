using System;

namespace Almevan.Shared
{
    /// <summary>
    /// An error while reading or writing a document package, with its kind (Type).
    /// </summary>
    public class PackageException : Exception
    {
        public PackageException(string message, PackageExceptionType type)
            : base(message)
        {
            Type = type;
        }

        public PackageException(string message, Exception innerException, PackageExceptionType type)
            : base(message, innerException)
        {
            Type = type;
        }

        public PackageExceptionType Type { get; private set; }
    }
}
