/*
 * Bit flags for de-identification behaviour, combinable with bitwise OR; None is zero.
 */
using System;

namespace Almevan.Shared.HL7
{
	[Flags]
	public enum DeIdentificationOptions
	{
		None = 0,
		ConsiderIdAsNumeric = 1,
		GenerateValueOnEmptyField = 2,
		IgnoreQuote = 4
	}
}
