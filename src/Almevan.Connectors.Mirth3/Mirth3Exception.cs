using System;

using Almevan.Connectors.Mirth3.Resources;

namespace Almevan.Connectors.Mirth3
{
	/// <summary>
	/// Exception class of the connector  
	/// </summary>
    public class Mirth3Exception : ConnectorException
	{
		/// <summary>
		/// Constructor of the exception
		/// </summary>
		/// <param name="message">A message or a string ressource key</param>
        public Mirth3Exception(string message) : base(message)
		{ }
		/// <summary>
		/// Constructor of the exception
		/// </summary>
		/// <param name="message">A message or a string ressource key</param>
		/// <param name="type">Type of the exception generated</param>
        public Mirth3Exception(string message, Mirth3ExceptionType type) : base(message)
		{
			Type = type;
		}
		/// <summary>
		/// Constructor of the exception
		/// </summary>
		/// <param name="message">A message or a string ressource key</param>
		/// <param name="innerException">Inner exception</param>
        public Mirth3Exception(string message, Exception innerException) : base(message, innerException)
		{ }
		/// <summary>
		/// Constructor of the exception
		/// </summary>
		/// <param name="message">A message or a string ressource key</param>
		/// <param name="innerException">Inner exception</param>
		/// <param name="type">Type of the exception generated</param>
        public Mirth3Exception(string message, Exception innerException, Mirth3ExceptionType type) : base(message, innerException)
		{
			Type = type;
		}

		/// <summary>
		/// Type of exception.</summary>
        public Mirth3ExceptionType Type { get; set; }
	}
}
