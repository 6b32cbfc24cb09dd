/*
 * Exception type that carries only a caller-supplied message and adds no state of its own.
 */
using System;

namespace Almevan.Shared.Exceptions
{
	public class NotSupportedDeIdentificationValueDictionaryVersionException : Exception
	{
		public NotSupportedDeIdentificationValueDictionaryVersionException(string message) : base(message)
		{
		}
	}
}
