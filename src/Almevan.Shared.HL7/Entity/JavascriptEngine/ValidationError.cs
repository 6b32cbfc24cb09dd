/*
 * Holds one validation result as code, summary and description, and serializes it to JSON with
 * camel-case property names. Properties that are null are left out, so an error with only Code set
 * to "E1" serializes as {"code":"E1"}.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class ValidationError
    {
        public string Code { get; set; }

        public string Summary { get; set; }

        public string Description { get; set; }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this,
                new JsonSerializerSettings
                {
                    ContractResolver = new CamelCasePropertyNamesContractResolver(),
                    NullValueHandling = NullValueHandling.Ignore
                });
        }
    }
}
