/*
 * Holds one error to show to the user. The shorter constructors chain to the four-argument one and
 * pass null for the message and exception they leave out, so every instance is set up in one
 * place.
 */
using System;

namespace Almevan.Shared
{
    /// <summary>
    /// An error shown to the user: its kind, a title, a message and the exception behind it.
    /// </summary>
    public class ErrorMessage
    {
        #region Constructors

        public ErrorMessage(ErrorType errorType, string messageTitle)
            : this(errorType, messageTitle, null, null)
        {
        }

        public ErrorMessage(ErrorType errorType, string messageTitle, string message)
            : this(errorType, messageTitle, message, null)
        {
        }

        /// <summary>
        /// Stores the arguments as given without checking them, so any of them may be null.
        /// </summary>
        public ErrorMessage(ErrorType errorType, string messageTitle, string message, Exception exception)
        {
            ErrorType = errorType;
            MessageTitle = messageTitle;
            Message = message;
            Exception = exception;
        }

        #endregion

        #region Properties

        public ErrorType ErrorType { get; set; }

        public string MessageTitle { get; set; }

        public string Message { get; set; }

        public Exception Exception { get; set; }

        #endregion
    }
}
