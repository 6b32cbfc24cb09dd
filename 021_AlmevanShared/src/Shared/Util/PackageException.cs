using System;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Error while reading or writing a document package, with its kind.
    /// </summary>
    public class PackageException : Exception
    {
        #region Constructors / Initializations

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

        #endregion

        #region Properties

        public PackageExceptionType Type { get; private set; }

        #endregion
    }
}
