/*
 * Lists the supported web service call styles: GET, POST, REST, SOAP.
 */
namespace Almevan.Test.BusinessObject
{
	public enum WebServiceType
	{
		Get,
		Post,
		Rest,
		Soap
	}
}
