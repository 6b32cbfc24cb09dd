/*
 * Exception for server adapter failures. Its constructors either wrap an inner exception or carry
 * details reported by the server: the error kind, the provider type and address, the user name, a
 * stack trace as text and an extra value. Any property a constructor does not take keeps its
 * type's default.
 */
using System;
using Almevan.Server.Interface;

namespace Almevan.ServerAdapter
{
    public class ServerAdapterException : Exception
    {
        public ServerAdapterException(string message)
            : base(message)
        {
        }

        public ServerAdapterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public ServerAdapterException(string message, Exception innerException, ServerExceptionType errorType)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }

        public ServerAdapterException(string message, ServerExceptionType errorType, ECMProviderType providerType, string providerUrl, string username) 
            : base(message)
        {
            ErrorType = errorType;
            ProviderType = providerType;
            ProviderUrl = providerUrl;
            Username = username;
        }

        /// <summary>
        /// The text goes into this class's StackTrace, which hides Exception.StackTrace and leaves
        /// the runtime's own trace untouched.
        /// </summary>
        public ServerAdapterException(string message, string stackTrace) 
            : base(message)
        {
            StackTrace = stackTrace;
        }

        public ServerAdapterException(string message, string stackTrace, ServerExceptionType errorType)
            : base(message)
        {
            StackTrace = stackTrace;
            ErrorType = errorType;
        }

        public ServerAdapterException(string message, string stackTrace, ServerExceptionType errorType, ECMProviderType providerType, string providerUrl, string username, object exceptionValue)
            : base(message)
        {
            StackTrace = stackTrace;
            ErrorType = errorType;
            ProviderType = providerType;
            ProviderUrl = providerUrl;
            Username = username;
            ExceptionValue = exceptionValue;
        }
        #region Properties

        public string StackTrace { get; set; }

        public ServerExceptionType ErrorType { get; set; }

        public ECMProviderType ProviderType { get; set; }

        public string ProviderUrl { get; set; }

        public string Username { get; set; }

        /// <summary>
        /// Typed as object, so readers must cast it; only the widest constructor sets it.
        /// </summary>
        public object ExceptionValue { get; set; }
        #endregion
    }
}
