/*
 * Exception that carries a ScenarioSuiteReaderErrorType along with its message, so callers can
 * branch on the kind of reader failure. The parameterless constructor leaves ErrorType at the
 * enum's default value.
 */
using System;

namespace Almevan.Test.BusinessObject
{
    public class ScenarioSuiteReaderException : Exception
    {
        public ScenarioSuiteReaderException()
        {
        }

        public ScenarioSuiteReaderException(ScenarioSuiteReaderErrorType errorType, string message) : base(message)
        {
            ErrorType = errorType;
        }

        public ScenarioSuiteReaderException(ScenarioSuiteReaderErrorType errorType, string message, Exception innerException) : base(message, innerException)
        {
            ErrorType = errorType;
        }

        public ScenarioSuiteReaderErrorType ErrorType { get; set; }
    }
}
