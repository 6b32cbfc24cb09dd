/*
 * Defines two scenario suite reader error kinds: InvalidFormat and XmlFormat.
 */
namespace Almevan.Test.BusinessObject
{
    public enum ScenarioSuiteReaderErrorType
	{
		#region Enumeration Values

		InvalidFormat,
		XmlFormat

		#endregion Enumeration Values
	}
}
