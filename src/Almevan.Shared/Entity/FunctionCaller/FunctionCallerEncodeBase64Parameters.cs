/*
 * Takes the argument of a Base64 encode call as one double-quoted string and stores it without the
 * quotes in ValueToEncode. Input that is null, empty or not wrapped in quotes leaves ValueToEncode
 * null, and that includes input with leading or trailing whitespace, since nothing is trimmed.
 */
namespace Almevan.Shared.Entity.FunctionCaller
{
    public class FunctionCallerEncodeBase64Parameters
    {
        public FunctionCallerEncodeBase64Parameters(string parameterContent)
        {
            if (!string.IsNullOrEmpty(parameterContent) && parameterContent.StartsWith("\"") && parameterContent.EndsWith("\""))
            {
                ValueToEncode = parameterContent.Trim('"');
            }
        }

        public string ValueToEncode { get; set; }
    }
}
