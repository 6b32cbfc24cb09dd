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
		Javascript,
		Basic,
		DataSetValidation,
		ER7,
		Er7Validation,
		Error,
		Hl7,
		Http,
		HttpRequestResultValidation,
		JavascriptValidation,
		JsonPath,
		JsonValidation,
		MessageFilter,
		StringComparison,
		Success,
		ValidationCheckList,
		XMLValidation,
		XmlValidation,
		HL7Validation
	}
}
