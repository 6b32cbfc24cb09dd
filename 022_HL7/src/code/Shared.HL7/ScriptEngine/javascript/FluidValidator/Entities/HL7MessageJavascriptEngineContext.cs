namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class HL7MessageJavascriptEngineContext
    {
    }
}
