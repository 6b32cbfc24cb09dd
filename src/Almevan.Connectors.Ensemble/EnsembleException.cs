/*
 * Carries connector errors from the Ensemble code with an optional category that sets SQL failures
 * and denied access apart from other failures.
 */
using System;

namespace Almevan.Connectors.Ensemble
{
    public enum EnsembleExceptionType
    {
        Other,
        Sql,
        AccessDenied
    }

    public class EnsembleException : ConnectorException
    {
        public EnsembleException(string message)
            : base(message)
        {

        }

        public EnsembleException(string message, EnsembleExceptionType type)
            : base(message)
        {
            this.Type = type;
        }

        public EnsembleException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        public EnsembleException(string message, Exception innerException, EnsembleExceptionType type)
            : base(message, innerException)
        {
            this.Type = type;
        }

        /// <summary>
        /// Constructors without a type argument leave this at its default, Other, the enum's first
        /// member.
        /// </summary>
        public EnsembleExceptionType Type { get; set; }
    }
}
