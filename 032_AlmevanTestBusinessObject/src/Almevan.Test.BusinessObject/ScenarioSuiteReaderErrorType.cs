namespace Almevan.Test.BusinessObject
{
    public enum ScenarioSuiteReaderErrorType
	{
		#region Enumeration Values

		InvalidFormat,

		#endregion Enumeration Values,
		XmlFormat
	}
}
