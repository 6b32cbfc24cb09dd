/*
 * Declares one contract that maps a log reference selection to string content.
 */
using Almevan.Shared.HL7;

namespace Almevan.Test.BusinessObject
{
	public interface IValidationInstantiator
	{
		string GetContentFromLogReferenceSelection(LogReferenceSelection logReferenceSelection);
	}
}
