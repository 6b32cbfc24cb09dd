/*
 * Exception for utility server failures that records the server's error kind and, when the failure
 * arrives as text, the server's stack trace. Its StackTrace property hides Exception.StackTrace,
 * so the base trace is untouched.
 */
using System;
using Almevan.Server.Utility.Interface;

namespace Almevan.ServerAdapter
{
    public class UtilityServerAdapterException : Exception
    {
        /// <summary>
        /// Leaves ErrorType at its default and StackTrace null.
        /// </summary>
        public UtilityServerAdapterException()
        {
        }

        public UtilityServerAdapterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public UtilityServerAdapterException(string message, Exception innerException, ServerExceptionType errorType)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }

        public UtilityServerAdapterException(string message, string stackTrace, ServerExceptionType errorType)
            : base(message)
        {
            StackTrace = stackTrace;
            ErrorType = errorType;
        }
        #region Properties

        public string StackTrace { get; set; }

        public ServerExceptionType ErrorType { get; set; }
        #endregion
    }
}
