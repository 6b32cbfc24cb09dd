using System;

namespace Almevan.Connectors.Iguana.UI.Presentation.Util
{
    /// <summary>
    /// Error raised by the Iguana connector when the Iguana server cannot be reached, refuses the login
    /// or returns data that cannot be read.
    /// </summary>
    public class IguanaException : ConnectorException
    {
        #region Constructors

        public IguanaException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public IguanaException(string message, Exception innerException, IguanaExceptionType type)
            : base(message, innerException)
        {
            Type = type;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the kind of failure.
        /// </summary>
        public IguanaExceptionType Type { get; set; }

        #endregion
    }
}
