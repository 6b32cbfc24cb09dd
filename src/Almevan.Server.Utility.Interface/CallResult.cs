/*
 * Base for call results. SetClientVersion copies the caller's Version through CallParamExtension,
 * giving an empty string when there is no context.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Server.Utility.Interface
{
    public class CallResult
    {
        public string ClientVersion { get; set; }

        public void SetClientVersion(CallParam param)
        {
            ClientVersion = param.GetVersion();
        }
    }
}
