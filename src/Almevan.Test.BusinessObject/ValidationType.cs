namespace Almevan.Test.BusinessObject
{
	public enum ValidationType
	{
		Default,
		CheckList,
		DataSet,
		HL7,
		MessageComparison,
		MessageConformance,
		XML,
		Json,
		JsonComparison,
		HttpRequestResult,	// Validation made on the HTTP response itself to verify it was received successfully
		Javascript
	}
}
