/*
 * Web service binding choices: basic HTTP or WS-HTTP.
 */
namespace Almevan.Shared
{
    public enum ServiceBindingType
    {
        BasicHttp,
        WsHttp
    }
}
