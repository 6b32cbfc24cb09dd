/*
 * Connector exception that can carry a MirthExceptionType; the constructors without a type
 * argument leave Type at its default value.
 */
using System;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class MirthException : ConnectorException
	{
		public MirthException( string message )
			: base( message )
		{
		}

		public MirthException( string message, MirthExceptionType type )
			: base( message )
		{
			Type = type;
		}

		public MirthException( string message, Exception innerException )
			: base( message, innerException )
		{
		}

		public MirthException( string message, Exception innerException, MirthExceptionType type )
			: base( message, innerException )
		{
			Type = type;
		}

		public MirthExceptionType Type { get; set; }
	}
}
