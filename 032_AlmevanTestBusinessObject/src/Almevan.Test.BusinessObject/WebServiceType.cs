namespace Almevan.Test.BusinessObject
{
	public enum WebServiceType
	{
		Get,
		Post,
		Rest,
		Soap,
		Http,
		HttpGet,
		HttpPost,
		Https,
		RestApi,
		SOAP,
		SoapApi
	}
}
